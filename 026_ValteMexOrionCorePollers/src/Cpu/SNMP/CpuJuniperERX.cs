namespace ValteMex.Orion.Core.Pollers.Cpu.SNMP
{
	public class CpuJuniperERX : MultiOidCpuPollerBase
	{
		public const string PollerType = "N.Cpu.SNMP.JuniperERX";

		/// <summary>
		/// Juniper-System-MIB module CPU five-minute average, one row per module.
		/// </summary>
		public override string RootCpuLoadOID => "1.3.6.1.4.1.4874.2.2.2.1.3.5.1.3";

		public override string SysObjectID => "1.3.6.1.4.1.4874.";

		public CpuJuniperERX()
			: base(PollerType)
		{ }
	}
}
