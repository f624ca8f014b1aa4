namespace ValteMex.Orion.Core.Pollers.Cpu.SNMP
{
	public class CpuHpColubrisUsageInfo : SingleOidCpuPollerBase
	{
		public const string PollerType = "N.Cpu.SNMP.HpColubrisUsageInfo";

		/// <summary>
		/// COLUBRIS-USAGE-INFORMATION-MIB coUsInfoCpuUseNow.
		/// </summary>
		public override string CpuLoadOID => "1.3.6.1.4.1.8744.5.21.1.1.5.0";

		public CpuHpColubrisUsageInfo()
			: base(PollerType)
		{ }
	}
}
