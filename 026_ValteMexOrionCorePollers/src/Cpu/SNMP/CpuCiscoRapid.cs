/*
 * Reports CPU load from one fixed SNMP OID through SingleOidCpuPollerBase under its own poller
 * type.
 */
namespace ValteMex.Orion.Core.Pollers.Cpu.SNMP
{
	public class CpuCiscoRapid : SingleOidCpuPollerBase
	{
		public const string PollerType = "N.Cpu.SNMP.CiscoRapid";

		public override string CpuLoadOID => "1.3.6.1.4.1.2272.1.1.20.0";

		public CpuCiscoRapid()
			: base(PollerType)
		{
		}
	}
}
