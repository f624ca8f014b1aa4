/*
 * Finds RAM entries in the storage table by walking the storage-type column and keeping rows whose
 * type value is in a fixed list. For each match, it reads that row's allocation unit, size and
 * used count, scales them and adds them into one shared result. The poll succeeds if at least one
 * row matched. Inventory refuses two listed sysObjectIDs outright and otherwise reports support
 * exactly when a poll succeeds.
 */
using System;
using System.Collections.Generic;
using ValteMex.Orion.Pollers.Framework.SNMP;

namespace ValteMex.Orion.Core.Pollers.Memory.SNMP
{
	public class MemoryHrStorage : SingleMemoryPollerBase
	{
		public const string PollerType = "N.Memory.SNMP.HrStorage";

		public MemoryHrStorage() : base(PollerType) { }

	    protected override Orion.Pollers.Framework.PollerResultBase DoPoll()
		{
			this.LogPoll();

	        // The result starts as Failed with zero totals, because HandleRegularVolume adds each
	        // matching row onto these fields.
	        var result = new Core.Pollers.Memory.BasicMemoryResult
	            {
	                Outcome = Orion.Pollers.Framework.ResultState.Failed,
	                TotalMemory = 0,
	                UsedMemory = 0
	            };

	        // Each walked entry's OID ends in the row index, and its Value holds the storage-type
	        // OID as a string.
	        var storageTypeOIDsCollection = this.GetSubTree("1.3.6.1.2.1.25.2.3.1.2.");

	        var foundRAM = false;
            foreach (var type in storageTypeOIDsCollection)
            {

                var typeValue = type.Value;
                // The type value is compared as an exact string, so rows of any other type are
                // skipped silently.
                switch (typeValue)
                {
                    case "1.3.6.1.2.1.25.2.1.2":
                    case "1.3.6.1.4.1.23.2.27.2.1.3":
                    case "1.3.6.1.4.1.23.2.27.2.1.4":
                    case "1.3.6.1.4.1.23.2.27.2.1.5":
                    case "1.3.6.1.4.1.23.2.27.2.1.6":
                    case "1.3.6.1.4.1.23.2.27.2.1.7":
                    case "1.3.6.1.4.1.23.2.27.2.1.8":
                        {
                            // The index is the text after the last dot; for example,
                            // ...25.2.3.1.2.3 gives row 3. int.Parse throws if that text is not a
                            // number.
                            var index = int.Parse(type.OID.Substring(type.OID.LastIndexOf('.') + 1));
                            // Several matching rows are all summed into the same result.
                            foundRAM = true;
                            this.HandleRegularVolume( index, result);
                            break;
                        }
                }
            }
            
            // When no row matched, the totals stay 0 and an error is logged along with the Failed
            // outcome.
            if (foundRAM)
                result.Outcome = Orion.Pollers.Framework.ResultState.Success;
            else
            {
                result.Outcome = Orion.Pollers.Framework.ResultState.Failed;
                log.ErrorFormat("{0} on IP: {1} - No RAM volume found", PollerType, Settings.TargetIP);
            }
	            
		    return result;
		}

	    private void HandleRegularVolume(int volumeIndex, BasicMemoryResult result)
	    {
            // The three values are read by position, so the order must stay: allocation unit
            // first, then size, then used.
            var typeOids = this.GetOids(new List<string>{
                "1.3.6.1.2.1.25.2.3.1.4." + volumeIndex,
                "1.3.6.1.2.1.25.2.3.1.5." + volumeIndex,
                "1.3.6.1.2.1.25.2.3.1.6." + volumeIndex
            });

            var physicalMemory = (long)typeOids[1].NumberValue;
			var allocationUnits = (long)typeOids[0].NumberValue;
			var usedUnits = (long)typeOids[2].NumberValue;
            // 2^31, which is 2147483648.
            var maxUnit = (long)System.Math.Pow(2, 31);

	        // A negative size is read as a wrapped 32-bit value: maxUnit - |v| + maxUnit equals
	        // 2^32 + v. For example, -1 becomes 4294967295, and with a 4096-byte unit that adds
	        // 17592186040320.
	        if (physicalMemory < 0)
	            result.TotalMemory += (maxUnit - System.Math.Abs(physicalMemory) + maxUnit) * allocationUnits;
	        else
                result.TotalMemory += physicalMemory * allocationUnits;

			// Used units get the same correction, multiplied by the same allocation unit.
			if (usedUnits < 0)
				result.UsedMemory += (maxUnit - System.Math.Abs(usedUnits) + maxUnit) * allocationUnits;
			else
				result.UsedMemory += usedUnits * allocationUnits;
	    }

	    protected override Orion.Pollers.Framework.InventoryPollerResult DoInventory()
        {
            try
            {
                //CISCO ASR1K - device return just one volume, but no information about memory 
                //WIN2008 - misbehaviour - after reboot it could work, after some time it return wrong memory info
                if (SnmpHelper.CorrectMissingDotInOID(this.InventorySettings.SysObjectID).Equals("1.3.6.1.4.1.9.1.710.", StringComparison.OrdinalIgnoreCase))
                {
                    return Orion.Pollers.Framework.InventoryPollerResult.NotSupportedResult;
                }
                if (SnmpHelper.CorrectMissingDotInOID(this.InventorySettings.SysObjectID).Equals("1.3.6.1.4.1.8072.3.2.15.", StringComparison.OrdinalIgnoreCase)) // Win 2008
                {
                    return Orion.Pollers.Framework.InventoryPollerResult.NotSupportedResult;
                }

                // Support depends only on the Outcome of DoPoll(null): Success means supported,
                // and any other outcome means unsupported. SNMP errors go to the handler below.
                return DoPoll(null).Outcome == Orion.Pollers.Framework.ResultState.Success ? Orion.Pollers.Framework.InventoryPollerResult.SupportedResult : Orion.Pollers.Framework.InventoryPollerResult.NotSupportedResult;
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
