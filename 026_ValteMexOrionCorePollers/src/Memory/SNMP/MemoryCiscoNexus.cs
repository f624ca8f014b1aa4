/*
 * Reads the first row of three columns in one GetNext request: lowest free, used and system memory
 * utilization. Each returned value is matched to its column by OID prefix, not by position. All
 * three must be present for a successful result. The value from the lowest-free column is stored
 * as TotalMemory, and the utilization is passed through as reported rather than computed.
 */
using System.Collections.Generic;

namespace ValteMex.Orion.Core.Pollers.Memory.SNMP
{
    public class MemoryCiscoNexus : MemoryPollerBase
	{
		public const string PollerType = "N.Memory.SNMP.MemoryCiscoNexus";

	    public override Orion.Pollers.Framework.PollerDescription Description
	    {
	        get { return new Orion.Pollers.Framework.PollerDescription() {PollerType = PollerType, ResultType = typeof(ComputedMemoryResult).Name}; }
	    }

	    protected override Orion.Pollers.Framework.PollerResultBase CreateResultInstance()
	    {
	        return new ComputedMemoryResult();
	    }

	    protected override Orion.Pollers.Framework.PollerResultBase DoPoll()
		{

            this.LogPoll();

            decimal? totalMemory = null;
            decimal? usedMemory = null;
            decimal? percUtil = null;

            // A single GetNext returns only the entry just after each column root, so only the
            // first row of each table is read.
            var oids = this.GetNextOids(new List<string>() { "1.3.6.1.4.1.9.9.195.1.1.1.2", 	// cempMemPoolLowestFree
                                                             "1.3.6.1.4.1.9.9.195.1.1.1.3",	// cempMemPoolUsed
                                                             "1.3.6.1.4.1.9.9.305.1.1.2" }); // cseSysMemoryUtilization 

            // Matching by prefix means the order of the returned list does not matter; an OID that
            // matches none of the prefixes is ignored.
            foreach (var oid in oids)
            {
                if (oid.OID.StartsWith("1.3.6.1.4.1.9.9.195.1.1.1.2"))
                    totalMemory = oid.NumberValue;

                if (oid.OID.StartsWith("1.3.6.1.4.1.9.9.195.1.1.1.3"))
                    usedMemory = oid.NumberValue;

                if (oid.OID.StartsWith("1.3.6.1.4.1.9.9.305.1.1.2"))
                    percUtil = oid.NumberValue;
            }

            // If any one of the three values is missing, the poll fails and nothing partial is
            // reported.
            if (totalMemory == null || usedMemory == null ||  percUtil == null)
                return new ComputedMemoryResult() { Outcome = Orion.Pollers.Framework.ResultState.Failed };

            return new ComputedMemoryResult() { Outcome = Orion.Pollers.Framework.ResultState.Success, TotalMemory = (double)totalMemory, UsedMemory = (double)usedMemory, MemoryUtilization = (double)percUtil};
		}
	}
}
