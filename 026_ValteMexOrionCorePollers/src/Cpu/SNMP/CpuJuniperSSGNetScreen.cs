/*
 * Binds this poller type name to one SNMP CPU-load OID, handing the name to SingleOidCpuPollerBase
 * and exposing the OID through CpuLoadOID.
 */
namespace ValteMex.Orion.Core.Pollers.Cpu.SNMP
{
	public class CpuJuniperSSGNetScreen : SingleOidCpuPollerBase
	{
		public const string PollerType = "N.Cpu.SNMP.JuniperSSGNetScreen";

		/// <summary>
		/// NETSCREEN-RESOURCE-MIB nsResCpuLast5Min.
		/// </summary>
		public override string CpuLoadOID => "1.3.6.1.4.1.3224.16.1.3.0";

		public CpuJuniperSSGNetScreen()
			: base(PollerType)
		{ }
	}
}
