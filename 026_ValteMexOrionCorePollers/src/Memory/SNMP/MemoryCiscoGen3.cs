/*
 * Computes memory by summing the free column and the used column over every row of the memory-pool
 * table. Total is the sum of both columns, and PollBuffers finishes the result. Inventory asks for
 * the entry that follows each column root. The device counts as supported only when both returned
 * OIDs are still inside their own columns.
 */
using System;
using System.Collections.Generic;
using ValteMex.Net.SNMP;
using System.Linq;

namespace ValteMex.Orion.Core.Pollers.Memory.SNMP
{
	public class MemoryCiscoGen3 : MemoryCiscoGenBase
	{
		public const string PollerType = "N.Memory.SNMP.CiscoGen3";

	    public override Orion.Pollers.Framework.PollerDescription Description
	    {
            get { return new Orion.Pollers.Framework.PollerDescription() { PollerType = PollerType, ResultType = typeof(CiscoMemoryResult).Name }; }
	    }

	    protected override Orion.Pollers.Framework.PollerResultBase CreateResultInstance()
	    {
	        return new CiscoMemoryResult();
	    }

	    protected override Orion.Pollers.Framework.PollerResultBase DoPoll()
	    {
	        this.LogPoll();

	        List<COID> oids;

            oids = this.GetSubTree("1.3.6.1.4.1.9.9.48.1.1.1.6"); //ciscoMemoryPoolFree
	        // An empty free walk fails the poll at once, and the used column is then never walked.
	        if(oids.Count == 0)
	        {
                return new CiscoMemoryResult() {Outcome = Orion.Pollers.Framework.ResultState.Failed};
	        }
            // Every pool row counts; for example, pools reporting 30 and 10 free give 40.
            var freeMemory = oids.Sum(n => n.NumberValue);

	        oids = this.GetSubTree("1.3.6.1.4.1.9.9.48.1.1.1.5"); //ciscoMemoryPoolUsed
            // An empty used walk sums to 0, so the poll still succeeds with total equal to free.
            var usedMemory = oids.Sum(n => n.NumberValue);

            // For example, 40 free plus 60 used gives TotalMemory 100 and UsedMemory 60.
            var result = new CiscoMemoryResult
            {
                Outcome = Orion.Pollers.Framework.ResultState.Success,
                TotalMemory = (double)(freeMemory + usedMemory),
                UsedMemory = (double)usedMemory
            };

	        return this.PollBuffers(result);
	    }

        protected override Orion.Pollers.Framework.InventoryPollerResult DoInventory()
        {
            try
            {
                var oids = GetNextOids(new List<string> { "1.3.6.1.4.1.9.9.48.1.1.1.6",   // ciscoMemoryPoolFree
                                                          "1.3.6.1.4.1.9.9.48.1.1.1.5"});  // ciscoMemoryPoolUsed
                // GetNext returns the first OID after each root, so the prefix checks confirm that
                // each column has at least one row and has not run into a later column or table.
                if (oids.Count == 2 &&
                    oids[0].OID.StartsWith("1.3.6.1.4.1.9.9.48.1.1.1.6", StringComparison.OrdinalIgnoreCase) &&
                    oids[1].OID.StartsWith("1.3.6.1.4.1.9.9.48.1.1.1.5", StringComparison.OrdinalIgnoreCase))
                {
                    return Orion.Pollers.Framework.InventoryPollerResult.SupportedResult;
                }
                return Orion.Pollers.Framework.InventoryPollerResult.NotSupportedResult;

            }
            catch (ValteMex.Orion.Pollers.Framework.SNMP.SnmpResponseException ex)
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
