namespace ValteMex.Orion.Core.Pollers.Cpu.SNMP
{
	public class CpuCiscoCadant : MultiOidCpuPollerBase
	{
		public const string PollerType = "N.Cpu.SNMP.CiscoCadant";

		/// <summary>
		/// CADANT-CMTS-EQUIPMENT-MIB card CPU utilization, one row per card.
		/// </summary>
		public override string RootCpuLoadOID => "1.3.6.1.4.1.4998.1.1.5.3.1.1.1.8";

		public CpuCiscoCadant()
			: base(PollerType)
		{ }
	}
}
