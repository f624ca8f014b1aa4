/*
 * Computes memory for H3C-style devices from two per-entity table columns, total size and percent
 * used, given by each subclass. It only counts entities whose ENTITY-MIB entPhysicalClass value is
 * 9 or 12. DoPoll walks the class column first, then both memory columns, and fails with a coded
 * error at the first empty or mismatched step. DoInventory uses the same class filter and then
 * checks, with one get-next, that both memory columns have at least one row.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ValteMex.Net.SNMP;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Pollers.Framework.SNMP;

namespace ValteMex.Orion.Core.Pollers.Memory.SNMP
{
    public class MemoryH3CBase : MemoryPollerBase
    {
        /// <summary>
        /// Stored after CorrectMissingDotInOID, so GetSubTree and the StartsWith checks in
        /// DoInventory use the normalized form.
        /// </summary>
        public string OidMemoryPercentUsed { get; private set; }

        public string OidTotalMemorySize { get; private set; }

        public string MemoryPollerType { get; private set; }

        protected override PollerResultBase CreateResultInstance()
        {
            return new BasicMemoryResult();
        }

        /// <summary>
        /// Protected, so only subclasses create instances. Each subclass supplies its own OID pair
        /// and poller type string.
        /// </summary>
        protected MemoryH3CBase(string oidPercentMem, string oidTotalMemory, string pollerType)
        {
            OidMemoryPercentUsed = SnmpHelper.CorrectMissingDotInOID(oidPercentMem);
            OidTotalMemorySize = SnmpHelper.CorrectMissingDotInOID(oidTotalMemory);
            MemoryPollerType = pollerType;
        }

        public override PollerDescription Description
        {
            get
            {
                return new PollerDescription()
                {
                    PollerType = MemoryPollerType,
                    ResultType = typeof(BasicMemoryResult).Name
                };
            }
        }

        protected override PollerResultBase DoPoll()
        {
            var result = new BasicMemoryResult() { Outcome = ResultState.Success };

            // Collects the row index of every entity whose class value is 9 or 12. These indices
            // later decide which memory rows are counted.
            List<int> lstOfModules =
                GetSubTree("1.3.6.1.2.1.47.1.1.1.1.5.").Where(n => n.NumberValue == 9 || n.NumberValue == 12).Select(
                    SnmpHelper.GetIndexFromOid).ToList();
            if (lstOfModules.Count == 0)
            {
                result.Outcome = ResultState.Failed;
                result.Error = new ResultError(4000, "No modules with class 9 or 12 were found");
                return result;
            }

            List<COID> oidOutTotalMemorySize = GetSubTree(OidTotalMemorySize);
            if (oidOutTotalMemorySize.Count == 0)
            {
                result.Outcome = ResultState.Failed;
                result.Error = new ResultError(4000, "Missing total memory size OIDs");
                return result;
            }

            List<COID> oidOutMemoryPercentUsed = GetSubTree(OidMemoryPercentUsed);
            if (oidOutMemoryPercentUsed.Count == 0)
            {
                result.Outcome = ResultState.Failed;
                result.Error = new ResultError(4000, "Missing percent memory used OIDs");
                return result;
            }

            // Rows are paired by list position, not by index, so unequal counts make the pairing
            // undefined and the poll fails with error code uint.MaxValue.
            if (oidOutTotalMemorySize.Count != oidOutMemoryPercentUsed.Count)
            {
                string errorMsg = string.Format(
                    "Unable to compute memory for {0}, OidTotalMemorySize.Count:{1} != OidMemoryPercentUsed.Count:{2}",
                    Settings.TargetIP, oidOutTotalMemorySize.Count, oidOutMemoryPercentUsed.Count);
                result.Outcome = ResultState.Failed;
                result.Error = new ResultError(uint.MaxValue, errorMsg);
                return result;
            }

            result.TotalMemory = 0;
            result.UsedMemory = 0;
            // Only the total-size row's index is checked against the module list. The percent row
            // at the same position is assumed to share that index. For example, size 524288 at 25
            // percent adds 524288 to the total and 131072 to used memory.
            for (int i = 0; i < oidOutTotalMemorySize.Count; i++)
            {
                int moduleIndex = SnmpHelper.GetIndexFromOid(oidOutTotalMemorySize[i]);
                if (lstOfModules.Contains(moduleIndex))
                {
                    var totalMemorySize = Convert.ToDouble(oidOutTotalMemorySize[i].NumberValue);
                    var memoryPercentUsed = Convert.ToDouble(oidOutMemoryPercentUsed[i].NumberValue);
                    result.TotalMemory += totalMemorySize;
                    result.UsedMemory += (totalMemorySize / 100) * memoryPercentUsed;
                }
            }

            return result;
        }

        protected override InventoryPollerResult DoInventory()
        {
            try
            {
                // The same class filter as DoPoll, but it keeps the OID objects because only their
                // presence matters here.
                List<COID> lstOfModules =
                    GetSubTree("1.3.6.1.2.1.47.1.1.1.1.5.").Where(n => n.NumberValue == 9 || n.NumberValue == 12).
                    ToList();

                if (lstOfModules.Any())
                {
                    // A get-next on each column prefix returns the first row after it. A reply
                    // that starts with the same prefix proves the column has at least one row on
                    // this device.
                    List<COID> oids = GetNextOids(new List<string>() { OidTotalMemorySize, OidMemoryPercentUsed });
                    if (oids.Count == 2 && oids[0].OID.StartsWith(OidTotalMemorySize, StringComparison.OrdinalIgnoreCase) && oids[1].OID.StartsWith(OidMemoryPercentUsed, StringComparison.OrdinalIgnoreCase))
                        return InventoryPollerResult.SupportedResult;
                }

                return InventoryPollerResult.NotSupportedResult;
            }
            catch (SnmpResponseException snmpex)
            {
                // SNMP error 31002 means not supported. Any other SNMP error propagates.
                if (snmpex.ErrorNumber == 31002) /* Expected error, don't rethrow */
                    return InventoryPollerResult.NotSupportedResult;

                throw;
            }
        }
    }

}
