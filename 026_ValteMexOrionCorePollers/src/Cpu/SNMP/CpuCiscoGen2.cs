namespace ValteMex.Orion.Core.Pollers.Cpu.SNMP
{
	public class CpuCiscoGen2 : MultiOidCpuPollerBase
	{
		public const string PollerType = "N.Cpu.SNMP.CiscoGen2";

		/// <summary>
		/// CISCO-PROCESS-MIB cpmCPUTotal5min, one row per CPU; cpmCPUTotalPhysicalIndex gives the index.
		/// </summary>
		public override string RootCpuLoadOID => "1.3.6.1.4.1.9.9.109.1.1.1.1.5";

		public override string SysObjectID => "1.3.6.1.4.1.9.";

		public override string CpuIndexOID => "1.3.6.1.4.1.9.9.109.1.1.1.1.2";

		public CpuCiscoGen2()
			: base(PollerType)
		{ }
	}
}
