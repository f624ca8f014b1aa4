namespace ValteMex.Orion.Core.Pollers.Cpu.SNMP
{
	public class CpuAlaxala3630s : MultiOidCpuPollerBase
	{
		public const string PollerType = "N.Cpu.SNMP.Alaxala3630s";

		/// <summary>
		/// AX-DEVICE-MIB five-minute CPU load of the model's device table, one row per board.
		/// </summary>
		public override string RootCpuLoadOID => "1.3.6.1.4.1.21839.2.2.7.2.1.2.1.5";

		public override string SysObjectID => "1.3.6.1.4.1.21839.1.2.7.";

		public CpuAlaxala3630s()
			: base(PollerType)
		{ }
	}
}
