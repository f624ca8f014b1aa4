/*
 * Reports CPU load from one fixed SNMP OID through SingleOidCpuPollerBase, under its own poller
 * type.
 */
namespace ValteMex.Orion.Core.Pollers.Cpu.SNMP
{
	public class CpuCiscoExtreme : SingleOidCpuPollerBase
	{
		public const string PollerType = "N.Cpu.SNMP.CiscoExtreme";

		public override string CpuLoadOID => "1.3.6.1.4.1.1916.1.1.1.28.0";

		public CpuCiscoExtreme()
			: base(PollerType)
		{ }
	}
}
