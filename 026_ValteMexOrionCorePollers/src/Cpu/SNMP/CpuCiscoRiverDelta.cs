namespace ValteMex.Orion.Core.Pollers.Cpu.SNMP
{
	public class CpuCiscoRiverDelta : MultiOidCpuPollerBase
	{
		public const string PollerType = "N.Cpu.SNMP.CiscoRiverDelta";

		/// <summary>
		/// RDN-CARD-MIB card CPU utilization, one row per card.
		/// </summary>
		public override string RootCpuLoadOID => "1.3.6.1.4.1.4981.1.20.1.1.1.8";

		public CpuCiscoRiverDelta()
			: base(PollerType)
		{ }
	}
}
