namespace ValteMex.Orion.Core.Pollers.Cpu.SNMP
{
	public class CpuF5BigIpSystemHostMultiCpu : MultiOidCpuPollerBase
	{
		public const string PollerType = "N.Cpu.SNMP.F5BigIpSystemHostMultiCpu";

		/// <summary>
		/// F5-BIGIP-SYSTEM-MIB sysMultiHostCpuUsageRatio5m, one row per host CPU.
		/// </summary>
		public override string RootCpuLoadOID => "1.3.6.1.4.1.3375.2.1.7.5.2.1.35";

		public override string SysObjectID => "1.3.6.1.4.1.3375.2.";

		public CpuF5BigIpSystemHostMultiCpu()
			: base(PollerType)
		{ }
	}
}
