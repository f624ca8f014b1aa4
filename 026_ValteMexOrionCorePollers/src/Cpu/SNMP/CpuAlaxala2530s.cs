namespace ValteMex.Orion.Core.Pollers.Cpu.SNMP
{
	public class CpuAlaxala2530s : MultiOidCpuPollerBase
	{
		public const string PollerType = "N.Cpu.SNMP.Alaxala2530s";

		/// <summary>
		/// AX-DEVICE-MIB five-minute CPU load of the model's device table, one row per board.
		/// </summary>
		public override string RootCpuLoadOID => "1.3.6.1.4.1.21839.2.2.16.2.1.2.1.5";

		public override string SysObjectID => "1.3.6.1.4.1.21839.1.2.16.";

		public CpuAlaxala2530s()
			: base(PollerType)
		{ }
	}
}
