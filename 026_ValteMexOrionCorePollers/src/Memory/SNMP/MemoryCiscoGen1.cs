/*
 * Reads two scalars in one request: total memory and free memory. Used memory is the difference,
 * and PollBuffers from the base class finishes the result. Inventory sends the same request. A
 * noSuchName error marks the device unsupported, and any other SNMP error propagates.
 */
using System.Collections.Generic;
using ValteMex.Net.SNMP;

namespace ValteMex.Orion.Core.Pollers.Memory.SNMP
{
	public class MemoryCiscoGen1 : MemoryCiscoGenBase
	{
		public const string PollerType = "N.Memory.SNMP.CiscoGen1";

	    public override Orion.Pollers.Framework.PollerDescription Description
	    {
	        get { return new Orion.Pollers.Framework.PollerDescription() {PollerType = PollerType, ResultType = typeof(CiscoMemoryResult).Name}; }
	    }

	    protected override Orion.Pollers.Framework.PollerResultBase DoPoll()
	    {
	        this.LogPoll();
            // The results are read by position, so index 0 must stay the total OID and index 1 the
            // free OID in this request list.
            var oids = GetOids(new List<string> { "1.3.6.1.4.1.9.3.6.6.0", "1.3.6.1.4.1.9.2.1.8.0" });
	        var result = new CiscoMemoryResult();

	        result.Outcome = Orion.Pollers.Framework.ResultState.Success;
	        result.TotalMemory = (double)oids[0].NumberValue;
            // The second value is subtracted as free memory; for example, a total of 64000000 with
            // 40000000 free gives 24000000 used.
            result.UsedMemory = result.TotalMemory - (double) oids[1].NumberValue;

	        // The computed result goes through PollBuffers, so the returned object is whatever
	        // that base method produces from it.
	        return this.PollBuffers(result);
        }

        protected override Orion.Pollers.Framework.InventoryPollerResult DoInventory()
        {
            try
            {
                GetOids(new List<string> { "1.3.6.1.4.1.9.3.6.6.0", "1.3.6.1.4.1.9.2.1.8.0" });  // OIDs specific to this implementation
                return Orion.Pollers.Framework.InventoryPollerResult.SupportedResult;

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
