namespace ValteMex.Orion.Core.Pollers.Cpu.SNMP
{
	public class CpuAlaxala1250s : MultiOidCpuPollerBase
	{
		public const string PollerType = "N.Cpu.SNMP.Alaxala1250s";

		/// <summary>
		/// AX-DEVICE-MIB five-minute CPU load of the model's device table, one row per board.
		/// </summary>
		public override string RootCpuLoadOID => "1.3.6.1.4.1.21839.2.2.14.2.1.2.1.5";

		public override string SysObjectID => "1.3.6.1.4.1.21839.1.2.14.";

		public CpuAlaxala1250s()
			: base(PollerType)
		{ }
	}
}
