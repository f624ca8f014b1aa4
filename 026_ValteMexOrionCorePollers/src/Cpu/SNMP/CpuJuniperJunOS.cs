namespace ValteMex.Orion.Core.Pollers.Cpu.SNMP
{
	public class CpuJuniperJunOS : SingleOidCpuPollerBase
	{
		public const string PollerType = "N.Cpu.SNMP.JuniperJunOS";

		/// <summary>
		/// JUNIPER-MIB jnxOperatingCPU of the routing engine (row 9.1.0.0).
		/// </summary>
		public override string CpuLoadOID => "1.3.6.1.4.1.2636.3.1.13.1.8.9.1.0.0";

		public CpuJuniperJunOS()
			: base(PollerType)
		{ }
	}
}
