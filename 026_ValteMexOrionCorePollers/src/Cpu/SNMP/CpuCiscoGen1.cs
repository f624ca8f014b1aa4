namespace ValteMex.Orion.Core.Pollers.Cpu.SNMP
{
	public class CpuCiscoGen1 : SingleOidCpuPollerBase
	{
		public const string PollerType = "N.Cpu.SNMP.CiscoGen1";

		/// <summary>
		/// OLD-CISCO-CPU-MIB avgBusy5: load averaged over five minutes.
		/// </summary>
		public override string CpuLoadOID => "1.3.6.1.4.1.9.2.1.58.0";

		public CpuCiscoGen1()
			: base(PollerType)
		{ }
	}
}
