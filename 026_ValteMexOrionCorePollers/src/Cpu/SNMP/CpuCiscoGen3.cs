namespace ValteMex.Orion.Core.Pollers.Cpu.SNMP
{
	public class CpuCiscoGen3 : MultiOidCpuPollerBase
	{
		public const string PollerType = "N.Cpu.SNMP.CiscoGen3";

		/// <summary>
		/// CISCO-PROCESS-MIB cpmCPUTotal5minRev, one row per CPU; cpmCPUTotalPhysicalIndex gives the index.
		/// </summary>
		public override string RootCpuLoadOID => "1.3.6.1.4.1.9.9.109.1.1.1.1.8";

		public override string SysObjectID => "1.3.6.1.4.1.9.";

		public override string CpuIndexOID => "1.3.6.1.4.1.9.9.109.1.1.1.1.2";

		public CpuCiscoGen3()
			: base(PollerType)
		{ }
	}
}
