namespace ValteMex.Orion.Core.Pollers.Cpu.SNMP
{
	public class CpuHuaweiH3cRouter : MultiOidCpuPollerBase
	{
		public const string PollerType = "N.Cpu.SNMP.HuaweiH3CRouter";

		/// <summary>
		/// Huawei router hwCpuCostRatePer5Min.
		/// </summary>
		public override string RootCpuLoadOID => "1.3.6.1.4.1.2011.2.2.4.3";

		public CpuHuaweiH3cRouter()
			: base(PollerType)
		{ }
	}
}
