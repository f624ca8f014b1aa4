/*
 * Reports a memory reading for devices whose sysObjectID lies under the 1.3.6.1.4.1.1916. prefix.
 * The poll itself sends no SNMP request. Support is decided from that identifier alone, not from
 * any polled value.
 */
namespace ValteMex.Orion.Core.Pollers.Memory.SNMP
{
	public class MemoryCiscoExtreme : MemoryPollerBase
	{
		public const string PollerType = "N.Memory.SNMP.CiscoExtreme";

	    public override Orion.Pollers.Framework.PollerDescription Description
	    {
	        get { return new Orion.Pollers.Framework.PollerDescription() {PollerType = PollerType, ResultType = typeof(BasicMemoryResult).Name}; }
	    }

	    protected override Orion.Pollers.Framework.PollerResultBase CreateResultInstance()
	    {
	        return new BasicMemoryResult();
	    }

	    protected override Orion.Pollers.Framework.PollerResultBase DoPoll()
		{
			this.LogPoll();

            // Both figures are fixed at zero, so every poll succeeds with an empty reading.
            var result = new BasicMemoryResult
            {
                Outcome = Orion.Pollers.Framework.ResultState.Success,
                TotalMemory = 0,
                UsedMemory = 0
            };
			return result;
		}

        protected override Orion.Pollers.Framework.InventoryPollerResult DoInventory()
        {
            // The trailing dot limits the match to that exact subtree; an identifier such as
            // 1.3.6.1.4.1.19160.1 does not match.
            if (this.InventorySettings.SysObjectID.StartsWith("1.3.6.1.4.1.1916."))
            {
                return Orion.Pollers.Framework.InventoryPollerResult.SupportedResult;
            }
            else
            {
                return Orion.Pollers.Framework.InventoryPollerResult.NotSupportedResult;
            }
        }
	}
}
