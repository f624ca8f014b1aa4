namespace ValteMex.Orion.Core.Pollers.Cpu.SNMP
{
	public class CpuCiscoNexus : SingleOidCpuPollerBase
	{
		public const string PollerType = "N.Cpu.SNMP.CiscoNexus";

		/// <summary>
		/// CISCO-SYSTEM-EXT-MIB cseSysCPUUtilization.
		/// </summary>
		public override string CpuLoadOID => "1.3.6.1.4.1.9.9.305.1.1.1.0";

		public CpuCiscoNexus()
			: base(PollerType)
		{ }
	}
}
