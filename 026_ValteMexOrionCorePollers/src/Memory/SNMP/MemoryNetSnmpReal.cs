/*
 * Reads total and free memory with one GetNext request. A second, optional request adds cached and
 * buffer memory. Used memory is total minus free, cached and buffers, and both figures are
 * multiplied by 1024. If the first answer is outside the expected columns, the poll fails with -2
 * in both fields. Inventory refuses one listed sysObjectID and otherwise requires both total and
 * free entries to be present.
 */
using System;
using System.Collections.Generic;
using ValteMex.Net.SNMP;
using ValteMex.Orion.Pollers.Framework.SNMP;

namespace ValteMex.Orion.Core.Pollers.Memory.SNMP
{
	public class MemoryNetSnmpReal : SingleMemoryPollerBase
	{
		public const string PollerType = "N.Memory.SNMP.NetSnmpReal";

		public MemoryNetSnmpReal() : base(PollerType) { }

	    protected override Orion.Pollers.Framework.PollerResultBase DoPoll()
	    {
	        this.LogPoll();
	        // All four start at zero, so a cache or buffer value that is missing subtracts
	        // nothing.
	        double totalMemory = 0;
            double freeMemory = 0;
            double cachedMemory = 0;
            double buffersMemory = 0;

            var result = new BasicMemoryResult();

            // hard-coding the OIDs is ugly but retrieving the information this way is much faster than using GetSubtree
	        var oids =
	            this.GetNextOids(new List<string>()
	                                 {
	                                     "1.3.6.1.4.1.2021.4.5.",
	                                     "1.3.6.1.4.1.2021.4.6."
	                                 });
            // The answers are taken by position in request order. The prefix checks reject values
            // that have run past the requested columns into later ones.
            if (oids[0].OID.StartsWith("1.3.6.1.4.1.2021.4.5.") &&
                oids[1].OID.StartsWith("1.3.6.1.4.1.2021.4.6."))
            {
                totalMemory = (double) oids[0].NumberValue;
                freeMemory = (double) oids[1].NumberValue;

                // A response error here is logged only at debug level. The poll then still
                // succeeds with cached and buffers left at 0.
                try
                {
                    // The request order is 4.15 then 4.14, so oids[0] is cached and oids[1] is
                    // buffers.
                    oids =
                        this.GetNextOids(new List<string>()
                                             {
                                                 "1.3.6.1.4.1.2021.4.15.",
                                                 "1.3.6.1.4.1.2021.4.14."
                                             });

                    // If either prefix does not match, both stay 0 instead of only one being set.
                    if (oids[0].OID.StartsWith("1.3.6.1.4.1.2021.4.15.") &&
                        oids[1].OID.StartsWith("1.3.6.1.4.1.2021.4.14."))
                    {
                        cachedMemory = (double) oids[0].NumberValue;
                        buffersMemory = (double) oids[1].NumberValue;
                    }
                }
                catch (ValteMex.Orion.Pollers.Framework.SNMP.SnmpResponseException exception)
                {
                    log.Debug(string.Format("Unable to retrieve cache and buffer values. TargetIP = {0}", Settings.TargetIP), exception);
                }

                result.Outcome = Orion.Pollers.Framework.ResultState.Success;
                result.TotalMemory = totalMemory*1024;
                // For example, total 2000000, free 500000, cached 300000 and buffers 100000 give
                // (2000000 - 500000 - 300000 - 100000) × 1024 = 1126400000.
                result.UsedMemory = (totalMemory - freeMemory - cachedMemory - buffersMemory) * 1024;
                return result;
            }
            // The poll does not throw in this case; it returns Failed with -2 in both fields.
            result.Outcome = Orion.Pollers.Framework.ResultState.Failed;
            result.TotalMemory = -2;
            result.UsedMemory = -2;
            return result;
	    }

        protected override Orion.Pollers.Framework.InventoryPollerResult DoInventory()
        {
            try
            {
                //NET WIN 2008 SP2 - doesn't support those OIDS
                if (ValteMex.Orion.Pollers.Framework.SNMP.SnmpHelper.CorrectMissingDotInOID(this.InventorySettings.SysObjectID).Equals("1.3.6.1.4.1.8072.3.2.15.", StringComparison.OrdinalIgnoreCase)) // Win 2008
                {
                    return Orion.Pollers.Framework.InventoryPollerResult.NotSupportedResult;
                }

                List<COID> oids = this.GetNextOids(new List<string>()
                                                       {
                                                           "1.3.6.1.4.1.2021.4.5.",
                                                           "1.3.6.1.4.1.2021.4.6."
                                                       });  // OIDs specific to this implementation
                // Unlike the poll, inventory also checks that exactly two answers came back before
                // it indexes into them.
                if (oids.Count == 2 &&
                    oids[0].OID.StartsWith("1.3.6.1.4.1.2021.4.5.",
                                           StringComparison.OrdinalIgnoreCase) &&
                    oids[1].OID.StartsWith(
                        "1.3.6.1.4.1.2021.4.6.",
                        StringComparison.OrdinalIgnoreCase))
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
