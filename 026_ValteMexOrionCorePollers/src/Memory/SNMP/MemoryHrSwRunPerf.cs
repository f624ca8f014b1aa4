/*
 * Takes total memory from one scalar and used memory from the sum of a per-process column. Both
 * are multiplied by 1024. Inventory first requests the scalar, which throws if it is absent, then
 * checks that the column has at least one row.
 */
using System;
using System.Collections.Generic;
using ValteMex.Net.SNMP;
using ValteMex.Orion.Pollers.Framework.SNMP;

namespace ValteMex.Orion.Core.Pollers.Memory.SNMP
{
	public class MemoryHrSwRunPerf : SingleMemoryPollerBase
	{
		public const string PollerType = "N.Memory.SNMP.HrSwRunPerf";

        public MemoryHrSwRunPerf() : base(PollerType) { }

	    protected override Orion.Pollers.Framework.PollerResultBase DoPoll()
	    {
	        this.LogPoll();
	        var result = new BasicMemoryResult();

	        // For example, a raw value of 8388608 becomes 8589934592.
	        result.TotalMemory = (double)this.GetOid("1.3.6.1.2.1.25.2.2.0").NumberValue * 1024;
	        log.DebugFormat("TargetID = {0}, TotalMemory = {1}", Settings.TargetIP, result.TotalMemory);

            double usedMemoryInMB = 0;
            // Every row of the column is added in. An empty walk leaves used at 0 while the poll
            // still reports Success.
            foreach (COID hrswrname in this.GetSubTree("1.3.6.1.2.1.25.5.1.1.2."))
            {
                usedMemoryInMB += ((double) hrswrname.NumberValue);
            }
	        // The same factor of 1024 as the total is used, so both figures share one scale.
	        result.UsedMemory = usedMemoryInMB * 1024;
            log.DebugFormat("TargetID = {0}, UsedMemory = {1}", Settings.TargetIP, result.UsedMemory);
            result.Outcome = Orion.Pollers.Framework.ResultState.Success;
	        return result;
	    }

        protected override Orion.Pollers.Framework.InventoryPollerResult DoInventory()
        {
            try
            {
                // The value is thrown away; the call is made only so that a missing scalar raises
                // noSuchName, which is handled below.
                this.GetOid("1.3.6.1.2.1.25.2.2.0");  // OIDs specific to this implementation

                var oids = this.GetNextOids(new List<string>() { "1.3.6.1.2.1.25.5.1.1.2." });

                // The prefix check rejects a GetNext answer that has already left the column,
                // which means the table has no rows.
                if (oids.Count == 1 && oids[0].OID.StartsWith("1.3.6.1.2.1.25.5.1.1.2.", StringComparison.OrdinalIgnoreCase))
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
