/*
 * Gets Juniper SSG and NetScreen memory by summing two buffer-pool subtrees, used and free, into a
 * total. Support is decided from the sysObjectID prefix alone, without any SNMP query.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ValteMex.Net.SNMP;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Pollers.Framework.SNMP;

namespace ValteMex.Orion.Core.Pollers.Memory.SNMP
{
    public class MemoryJuniperSSGNetScreen : MemoryPollerBase
    {
        public const string PollerType = "N.Memory.SNMP.JuniperSSGNetScreen";

        public override PollerDescription Description
        {
            get
            {
                return new PollerDescription
                {
                    PollerType = PollerType,
                    ResultType = typeof (BasicMemoryResult).Name
                };
            }
        }

        protected override PollerResultBase CreateResultInstance()
        {
            return new BasicMemoryResult();
        }

        protected override PollerResultBase DoPoll()
        {
            LogPoll();
            List<COID> oidBuffPool = GetSubTree("1.3.6.1.4.1.3224.16.2.1");
            // Only an empty used subtree fails the poll.
            if (oidBuffPool.Count == 0)
                return new BasicMemoryResult {Outcome = ResultState.Failed};
            decimal usedMemory = oidBuffPool.Sum(n => n.NumberValue);

            // An empty free subtree sums to 0, so TotalMemory then equals UsedMemory and the
            // result is still reported as Success.
            oidBuffPool = GetSubTree("1.3.6.1.4.1.3224.16.2.2");
            decimal freeMemory = oidBuffPool.Sum(n => n.NumberValue);

            return new BasicMemoryResult
                       {
                           Outcome = ResultState.Success,
                           TotalMemory = (double) (freeMemory + usedMemory),
                           UsedMemory = (double) usedMemory
                       };
        }

        protected override InventoryPollerResult DoInventory()
        {
            // The trailing dot limits the match to the 3224 enterprise subtree and keeps out
            // longer arcs such as 32240.
            if (InventorySettings.SysObjectID.StartsWith("1.3.6.1.4.1.3224."))
                return InventoryPollerResult.SupportedResult;
            return InventoryPollerResult.NotSupportedResult;
        }
    }
}
