/*
 * Reads one SNMP value as an idle percentage and reports the CPU load as 100 minus that value.
 */
using ValteMex.Net.SNMP;

namespace ValteMex.Orion.Core.Pollers.Cpu.SNMP
{
	public class CpuNetSnmpCpuIdle : SingleOidCpuPollerBase
	{
		public const string PollerType = "N.Cpu.SNMP.NetSnmpCpuIdle";

		public override string CpuLoadOID => "1.3.6.1.4.1.2021.11.11.0";

		public CpuNetSnmpCpuIdle()
			: base(PollerType)
		{}

		protected override int ComputeCpuLoadFromOid(COID oid)
		{
			// A reading of 85 becomes a load of 15.
			return 100 - base.ComputeCpuLoadFromOid(oid);
		}
	}
}
