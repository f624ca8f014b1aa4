/*
 * Walks two Cisco memory-pool columns, one used and one free, and builds a device-wide total plus
 * a per-stack-member breakdown. Both the regular poll and inventory go through DoPoll_Internal.
 * The regular poll also reads the buffer counters through the base class's PollBuffers. Inventory
 * skips the buffers and only checks that the walk gives a positive used value. The per-member step
 * is best effort, so its failure never changes the overall outcome.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ValteMex.Net.SNMP;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Pollers.Framework.SNMP;

namespace ValteMex.Orion.Core.Pollers.Memory.SNMP
{
    public class MemoryCiscoGen4 : MemoryCiscoGenBase
    {
        public const string PollerType = "N.Memory.SNMP.CiscoGen4";
        /// <summary>
        /// Names CiscoMultiMemoryResult as the result type, the same type that CreateResultInstance
        /// and DoPoll_Internal build, so the description and the produced results agree.
        /// </summary>
        public override PollerDescription Description
        {
            get
            {
                return new PollerDescription
                {
                    PollerType = PollerType,
                    ResultType = typeof(CiscoMultiMemoryResult).Name
                };
            }
        }

        protected override PollerResultBase CreateResultInstance()
        {
            return new CiscoMultiMemoryResult();
        }

        /// <summary>
        /// The full poll path: totals, per-member rows and then the six buffer counters filled onto
        /// the same result.
        /// </summary>
        protected override PollerResultBase DoPoll()
        {
            LogPoll();
            return DoPoll_Internal(pollBuffers: true);
        }

        /// <summary>
        /// An empty walk of either column ends the poll with a Failed result and no totals. An SNMP
        /// exception from these walks is not caught here and reaches the caller.
        /// </summary>
        protected CiscoMultiMemoryResult DoPoll_Internal(bool pollBuffers)
        {
            var usedMemory = GetSubTree("1.3.6.1.4.1.9.9.109.1.1.1.1.12");
            if (usedMemory.Count <= 0)
            {
                log.DebugFormat("Missing usedMemory Oid - {0}", "1.3.6.1.4.1.9.9.109.1.1.1.1.12");
                return new CiscoMultiMemoryResult() { Outcome = ResultState.Failed };
            }

            var freeMemory = GetSubTree("1.3.6.1.4.1.9.9.109.1.1.1.1.13");
            if (freeMemory.Count <= 0)
            {
                log.DebugFormat("Missing freeMemory Oid - {0}", "1.3.6.1.4.1.9.9.109.1.1.1.1.13");
                return new CiscoMultiMemoryResult() { Outcome = ResultState.Failed };
            }

            // Every row of each column is summed before scaling by 1024. For example, used rows
            // 1000 and 1048 with free rows 3000 and 3144 give UsedMemory 2,097,152 and TotalMemory
            // 8,388,608.
            decimal sumOfUsedMemory = usedMemory.Sum(oid => oid.NumberValue);
            decimal sumOfFreeMemory = freeMemory.Sum(oid => oid.NumberValue);

            sumOfUsedMemory = sumOfUsedMemory * 1024;
            sumOfFreeMemory = sumOfFreeMemory * 1024;

            var result = new CiscoMultiMemoryResult
            {
                Outcome = ResultState.Success,
                TotalMemory = (double)(sumOfUsedMemory + sumOfFreeMemory),
                UsedMemory = (double)(sumOfUsedMemory)
            };

            // Any exception in this block is only logged, so the totals above stay valid.
            // StackMemberMemory is then left either unset or holding only the rows added before
            // the throw.
            try
            {
                Dictionary<int, int> memberDict = null;
                // Only SnmpResponseException is absorbed here, and it leaves memberDict null.
                // Other errors, such as a duplicate index in ToDictionary, fall through to the
                // outer catch.
                try
                {
                    //If the device doesn't report member indices, the dictionary stays empty and the memberIndex is set with an increment.
                    var memberIndices = GetSubTree(SnmpHelper.CorrectMissingDotInOID("1.3.6.1.4.1.9.9.109.1.1.1.1.2."));

                    // Maps each row index to the member number the device reports. Later lookups
                    // use the used-memory row indices, so an index missing here throws
                    // KeyNotFoundException and lands in the outer catch.
                    memberDict = memberIndices.ToDictionary(SnmpHelper.GetIndexFromOid, oid => (int)oid.NumberValue);
                }
                catch (SnmpResponseException snmpex) // Maybe the device is not supporting this OID, and the step can be ignored.
                {
                    log.Warn(string.Format("SNMP exception during polling {0}...", "1.3.6.1.4.1.9.9.109.1.1.1.1.2."), snmpex);
                }

                Dictionary<int, decimal> usedMemDict = usedMemory.ToDictionary(SnmpHelper.GetIndexFromOid, oid => oid.NumberValue);
                Dictionary<int, decimal> freeMemDict = freeMemory.ToDictionary(SnmpHelper.GetIndexFromOid, oid => oid.NumberValue);
                result.StackMemberMemory = new List<CiscoMemoryStackMemberResult>();
                // Starts at -1 so that, with no reported member numbers, the first row becomes
                // member 0 and each later row takes the next number in key enumeration order.
                int memberIndex = -1;
                foreach (var entryIndex in usedMemDict.Keys)
                {
                    if (memberDict != null && memberDict.Count > 0)
                        memberIndex = memberDict[entryIndex];
                    else
                        memberIndex++;

                    decimal memberUsed = usedMemDict[entryIndex];
                    // This assumes the free column has a row for each used row's index. If one is
                    // missing, the lookup throws and the remaining rows are dropped by the outer
                    // catch.
                    decimal memberFree = freeMemDict[entryIndex];

                    // The same 1024 scaling as the totals, so member values and totals are in
                    // matching units.
                    memberUsed = memberUsed * 1024;
                    memberFree = memberFree * 1024;

                    double memberTotal = (double)(memberUsed + memberFree);

                    var stMemUsg = new CiscoMemoryStackMemberResult
                    {
                        MemberUsedMemory = (double)memberUsed,
                        MemberTotalMemory = memberTotal,
                        MemberIndex = memberIndex
                    };
                    result.StackMemberMemory.Add(stMemUsg);
                }
            }
            catch (Exception ex)
            {
                log.Error("Could not poll memory per stack member!", ex);
            }

            // Inventory passes false, so an inventory check never reads the buffer OIDs.
            if (!pollBuffers)
                return result;

            PollBuffers(result);
            return result;
        }

        protected override InventoryPollerResult DoInventory()
        {
            try
            {
                // Support needs a successful walk with used memory above zero. A Failed outcome
                // from an empty column, or a device reporting zero used memory, counts as not
                // supported.
                CiscoMultiMemoryResult mem = DoPoll_Internal(pollBuffers: false);
                if (mem is CiscoMultiMemoryResult && mem.Outcome == ResultState.Success && mem.UsedMemory > 0)
                    return InventoryPollerResult.SupportedResult;

                return InventoryPollerResult.NotSupportedResult;
            }
            catch (SnmpResponseException snmpex)
            {
                // SNMP error 31002 is treated as an unsupported device. Any other SNMP error is
                // rethrown to the caller.
                if (snmpex.ErrorNumber == 31002)
                    return InventoryPollerResult.NotSupportedResult;

                throw;
            }
        }
    }
}
