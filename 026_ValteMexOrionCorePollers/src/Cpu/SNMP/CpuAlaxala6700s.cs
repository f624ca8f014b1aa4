namespace ValteMex.Orion.Core.Pollers.Cpu.SNMP
{
	public class CpuAlaxala6700s : MultiOidCpuPollerBase
	{
		public const string PollerType = "N.Cpu.SNMP.Alaxala6700s";

		/// <summary>
		/// AX-DEVICE-MIB five-minute CPU load of the model's device table, one row per board.
		/// </summary>
		public override string RootCpuLoadOID => "1.3.6.1.4.1.21839.2.2.9.2.2.1.1.6";

		public override string SysObjectID => "1.3.6.1.4.1.21839.1.2.9.";

		public CpuAlaxala6700s()
			: base(PollerType)
		{ }
	}
}
