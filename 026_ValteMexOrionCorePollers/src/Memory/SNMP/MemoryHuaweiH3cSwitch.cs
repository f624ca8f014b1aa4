/*
 * Walks the total column and then the free column of one table. Each row is passed through the
 * base class's RecomputeTotalMemory or RecomputeFreeMemory before the rows are summed, and used
 * memory is total minus free. If either walk comes back empty, the poll returns a Failed result
 * with error 4000 instead of throwing. Inventory checks the two columns one after the other with
 * GetNext, and the second check runs only if the first passes.
 */
using System.Collections.Generic;
using System.Linq;

namespace ValteMex.Orion.Core.Pollers.Memory.SNMP
{
    public class MemoryHuaweiH3cSwitch : SingleMemoryPollerBase
	{
		public const string PollerType = "N.Memory.SNMP.HuaweiH3CSwitch";

        public MemoryHuaweiH3cSwitch() : base(PollerType)
        {
        }

	    protected override Orion.Pollers.Framework.PollerResultBase DoPoll()
	    {
            var oidsTotal = this.GetSubTree("1.3.6.1.4.1.2011.6.1.2.1.1.2.");
            
            // When the total walk is empty, the free column is never walked.
            if (oidsTotal.Count > 0)
            {
                var oidsFree = this.GetSubTree("1.3.6.1.4.1.2011.6.1.2.1.1.3.");

                if (oidsFree.Count > 0)
                {
                    // Scaling is applied per row before summing; for example, totals of 100 and
                    // 200 with 50 free give 300 total and 250 used.
                    var total = oidsTotal.Sum(n => this.RecomputeTotalMemory((double)n.NumberValue));
                    var free = oidsFree.Sum(n => this.RecomputeFreeMemory((double)n.NumberValue));
                    var used = total - free;
                    return new BasicMemoryResult() { Outcome = Orion.Pollers.Framework.ResultState.Success, TotalMemory = total, UsedMemory = used };
                }
            }

            // Reached both when the total walk is empty and when the free walk is empty.
            return new BasicMemoryResult() { Outcome = Orion.Pollers.Framework.ResultState.Failed, Error = new Orion.Pollers.Framework.ResultError(4000, "No OIDs was collected from device")};
	    }

        protected override Orion.Pollers.Framework.InventoryPollerResult DoInventory()
        {
            try
            {
                var cpuIds = this.GetNextOids(new List<string>() { "1.3.6.1.4.1.2011.6.1.2.1.1.2." });

                if (cpuIds.Count == 1 && cpuIds[0].OID.StartsWith("1.3.6.1.4.1.2011.6.1.2.1.1.2."))
                {
                    // Requested only after the first column has proved to contain a row.
                    var dramIds = this.GetNextOids(new List<string>() { "1.3.6.1.4.1.2011.6.1.2.1.1.3." });

                    if (dramIds.Count == 1 && dramIds[0].OID.StartsWith("1.3.6.1.4.1.2011.6.1.2.1.1.3."))
                    {
                        return Orion.Pollers.Framework.InventoryPollerResult.SupportedResult;
                    }
                }

                return Orion.Pollers.Framework.InventoryPollerResult.NotSupportedResult;
            }
            catch (Orion.Pollers.Framework.SNMP.SnmpResponseException ex)
            {
                if (ex.ErrorNumber == 31002)   // noSuchName
                {
                    return Orion.Pollers.Framework.InventoryPollerResult.NotSupportedResult;
                }
                throw;   // other errors, like noResponse, need to be reported as normal exceptions
            }
        }
	}
}
