/*
 * Reads Cisco memory-pool data over SNMP. It finds the pool named "System memory" in the pool-name
 * column, reads that pool's used and free counters, and reports total as used plus free.
 * PollBuffers from the base class then takes the result. DoInventory checks that the same pool
 * exists and that GetNext on the free and used columns lands inside each column.
 */
using System;
using System.Collections.Generic;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Pollers.Framework.SNMP;
using ValteMex.Net.SNMP;

namespace ValteMex.Orion.Core.Pollers.Memory.SNMP
{
    public class MemoryCiscoGen3SystemMemory : MemoryCiscoGenBase
    {
        public const string PollerType = "N.Memory.SNMP.CiscoGen3SystemMemory";        
        private const string SystemMemoryPool = "System memory";
        private const string MemoryPoolNameOid = "1.3.6.1.4.1.9.9.48.1.1.1.2";
        private const string MemoryPoolUsedOid = "1.3.6.1.4.1.9.9.48.1.1.1.5";
        private const string MemoryPoolFreeOid = "1.3.6.1.4.1.9.9.48.1.1.1.6";

        public override PollerDescription Description
        {
            get
            {
                return new PollerDescription()
                {
                    PollerType = PollerType,
                    ResultType = typeof(CiscoMemoryResult).Name
                };
            }
        }

        protected override PollerResultBase CreateResultInstance()
        {
            return new CiscoMemoryResult();
        }

        protected override PollerResultBase DoPoll()
        {
            LogPoll();

            // Walks the name column. An empty walk fails the poll at once.
            var ciscoMemoryPools = GetSubTree(MemoryPoolNameOid);

            if (ciscoMemoryPools.Count == 0)
            {
                return new CiscoMemoryResult() { Outcome = ResultState.Failed };
            }

            // 0 is the not-found marker. Only the first matching pool is used, and a pool whose
            // index reads 0 counts as missing.
            int systemMemoryIndex = 0;
            foreach (var memoryPool in ciscoMemoryPools)
            {
                if (string.Equals(memoryPool.Value, SystemMemoryPool, StringComparison.OrdinalIgnoreCase))
                {
                    systemMemoryIndex = memoryPool.GetIndexFromOid();
                    break;
                }
            }

            if (systemMemoryIndex == 0)
            {
                return new CiscoMemoryResult() { Outcome = ResultState.Failed };
            }

            // Each instance OID is the column OID plus "." and the pool index. Example: index 1
            // gives a used OID ending in ".5.1".
            var usedOid = MemoryPoolUsedOid + "." + systemMemoryIndex;
            var freeOid = MemoryPoolFreeOid + "." + systemMemoryIndex;

            // totalMemoryCOID holds the free counter.
            var totalMemoryCOID = GetOid(freeOid);
            var usedMemoryCOID = GetOid(usedOid);

            var X = totalMemoryCOID.NumberValue;
            var Y = usedMemoryCOID.NumberValue;

            // Total is free plus used. Example: free 300 and used 700 give TotalMemory 1000 and
            // UsedMemory 700.
            var result = new CiscoMemoryResult()
                        {
                            Outcome = ResultState.Success,
                            TotalMemory = (double)(X + Y), 
                            UsedMemory = (double)Y
                        };
            // The value returned is whatever PollBuffers returns for this result.
            return PollBuffers(result);
        }

        protected override InventoryPollerResult DoInventory()
        {
            try
            {
                var memoryPools = GetSubTree(MemoryPoolNameOid);

                // This uses the same case-insensitive match as DoPoll, so inventory and polling
                // agree on which pool counts.
                if (!memoryPools.Exists(o => o.Value.Equals(SystemMemoryPool, StringComparison.OrdinalIgnoreCase)))
                {
                    return InventoryPollerResult.NotSupportedResult;
                }

                var oids = GetNextOids(new List<string>()
                                       {
                                           MemoryPoolFreeOid,
                                           MemoryPoolUsedOid
                                       });

                // The free column is requested first, so oids[0] is checked against the free
                // prefix and oids[1] against the used prefix.
                if (oids.Count == 2 &&
                    oids[0].OID.StartsWith(MemoryPoolFreeOid, StringComparison.OrdinalIgnoreCase) &&
                    oids[1].OID.StartsWith(MemoryPoolUsedOid, StringComparison.OrdinalIgnoreCase))
                {
                    return InventoryPollerResult.SupportedResult;
                }

                return InventoryPollerResult.NotSupportedResult;
            }
            catch (SnmpResponseException ex)
            {
                // Error 31002 maps to not supported. Other SNMP errors propagate.
                if (ex.ErrorNumber == 31002)//Description of SNMP error: No such instance currently exists at this OID
                {
                    return InventoryPollerResult.NotSupportedResult;
                }
                
                throw;
            }
        }
    }
}
