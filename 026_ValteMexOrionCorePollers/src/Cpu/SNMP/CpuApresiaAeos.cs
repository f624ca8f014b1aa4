namespace ValteMex.Orion.Core.Pollers.Cpu.SNMP
{
	public class CpuApresiaAeos : MultiOidCpuPollerBase
	{
		public const string PollerType = "N.Cpu.SNMP.ApresiaAeos";

		/// <summary>
		/// HOST-RESOURCES-MIB hrProcessorLoad, which AEOS switches (Apresia, enterprise 278) answer
		/// for each CPU; the SysObjectID keeps other devices out.
		/// </summary>
		public override string RootCpuLoadOID => "1.3.6.1.2.1.25.3.3.1.2";

		public override string SysObjectID => "1.3.6.1.4.1.278.";

		public CpuApresiaAeos()
			: base(PollerType)
		{ }
	}
}
