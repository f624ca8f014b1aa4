/*
 * Reports per-processor load by walking one SNMP table root through MultiOidCpuPollerBase,
 * registered under its own poller type.
 */
namespace ValteMex.Orion.Core.Pollers.Cpu.SNMP
{
	public class CpuHrProcessorLoad : MultiOidCpuPollerBase
	{
		public const string PollerType = "N.Cpu.SNMP.HrProcessorLoad";

		public override string RootCpuLoadOID => "1.3.6.1.2.1.25.3.3.1.2";

		public CpuHrProcessorLoad()
			: base(PollerType)
		{ }
	}
}
