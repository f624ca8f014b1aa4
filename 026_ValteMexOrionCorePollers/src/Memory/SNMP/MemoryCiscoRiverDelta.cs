/*
 * Walks two columns of one table, one for total and one for used, and adds up every row of each.
 * Both sums are kept as decimal and become double only in the result. Inventory asks for the entry
 * after the total column root. The device counts as supported when that entry is still inside the
 * column.
 */
using System;
using System.Collections.Generic;
using ValteMex.Orion.Pollers.Framework.SNMP;

namespace ValteMex.Orion.Core.Pollers.Memory.SNMP
{
	/// <summary>
	/// Sums total and used across table rows; a failing used walk propagates its error.
	/// </summary>
	public class MemoryCiscoRiverDelta : MemoryPollerBase
	{
		public const string PollerType = "N.Memory.SNMP.CiscoRiverDelta";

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

            // If the walk returns no rows, both totals stay at zero and the poll still reports
            // Success.
            decimal totalMemoryInKB = 0;

		    // Errors from the total walk propagate.
		    foreach (var oid in GetSubTree("1.3.6.1.4.1.4981.1.20.1.1.1.4."))
		    {
                // For example, rows of 2048 and 1024 give a total of 3072.
                totalMemoryInKB += oid.NumberValue;
		    }

            decimal usedMemoryInKB = 0;
            // A response error propagates; other exceptions are logged and
            // likewise propagated.
            try
            {
                // The used walk runs only after the total walk has finished. Any failure here ends
                // the poll without a partial result.
                foreach (var oid in GetSubTree("1.3.6.1.4.1.4981.1.20.1.1.1.5."))
                {
                    usedMemoryInKB += oid.NumberValue;
                }
            }
            catch (SnmpResponseException)
            {
                throw;
            }
            catch (Exception rex)
            {
                // The bare throw after logging keeps the original exception and its stack trace.
                log.Error(rex);
                throw;
            }
            // The sums are passed through exactly as read, with no unit scaling applied.
            return new BasicMemoryResult() { Outcome = Orion.Pollers.Framework.ResultState.Success, TotalMemory = (double)totalMemoryInKB, UsedMemory = (double)usedMemoryInKB };
		}

        protected override Orion.Pollers.Framework.InventoryPollerResult DoInventory()
        {
            try
            {
                var oids = this.GetNextOids(new List<string>() { "1.3.6.1.4.1.4981.1.20.1.1.1.4." });
                // GetNext on the column root returns its first row. The prefix check rejects an
                // answer that has already moved past the column.
                if (oids.Count == 1 && oids[0].OID.StartsWith("1.3.6.1.4.1.4981.1.20.1.1.1.4.", StringComparison.OrdinalIgnoreCase))
                {
                    return Orion.Pollers.Framework.InventoryPollerResult.SupportedResult;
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
