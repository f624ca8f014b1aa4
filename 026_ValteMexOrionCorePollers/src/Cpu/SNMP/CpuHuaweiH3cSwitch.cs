namespace ValteMex.Orion.Core.Pollers.Cpu.SNMP
{
	public class CpuHuaweiH3cSwitch : MultiOidCpuPollerBase
	{
		public const string PollerType = "N.Cpu.SNMP.HuaweiH3CSwitch";

		/// <summary>
		/// HUAWEI-DEVICE-MIB hwAvgDuty5min, one row per CPU.
		/// </summary>
		public override string RootCpuLoadOID => "1.3.6.1.4.1.2011.6.1.1.1.4";

		public CpuHuaweiH3cSwitch()
			: base(PollerType)
		{ }
	}
}
