/*
 * Reads one total-memory scalar and one free-memory scalar and hands both OIDs to the base class's
 * PollTotalFree, whose result is returned unchanged.
 */
namespace ValteMex.Orion.Core.Pollers.Memory.SNMP
{
	public class MemoryCiscoFoundry : SingleMemoryPollerBase
	{
		public const string PollerType = "N.Memory.SNMP.CiscoFoundry";

		public MemoryCiscoFoundry() : base(PollerType) { }

	    protected override Orion.Pollers.Framework.PollerResultBase DoPoll()
	    {
	        this.LogPoll();
	        return this.PollTotalFree("1.3.6.1.4.1.1991.1.1.2.1.54.0", "1.3.6.1.4.1.1991.1.1.2.1.55.0");
	    }
	}
}
