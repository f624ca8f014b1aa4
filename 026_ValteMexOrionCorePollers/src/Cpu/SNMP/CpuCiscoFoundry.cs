/*
 * Reports CPU load from one fixed SNMP OID through SingleOidCpuPollerBase, under its own poller
 * type.
 */
namespace ValteMex.Orion.Core.Pollers.Cpu.SNMP
{
	public class CpuCiscoFoundry : SingleOidCpuPollerBase
	{
		public const string PollerType = "N.Cpu.SNMP.CiscoFoundry";

		public override string CpuLoadOID => "1.3.6.1.4.1.1991.1.1.2.1.52.0";

		public CpuCiscoFoundry()
			: base(PollerType)
		{	}
	}
}
