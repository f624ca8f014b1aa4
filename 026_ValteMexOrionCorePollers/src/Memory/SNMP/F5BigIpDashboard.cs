/*
 * Holds several SNMP memory pollers, each producing a BasicMemoryResult in bytes. Two F5 pollers
 * each read a fixed pair of scalar OIDs through PollTotalUsed. The dashboard poller runs both of
 * those in turn and merges their results. The other pollers read tables or scalars themselves,
 * scale the raw numbers to bytes, and report Failed when needed values are missing. The Compaq
 * host poller and the Apresia poller also answer inventory checks.
 */
using System;
using System.Collections.Generic;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Pollers.Framework.SNMP;

namespace ValteMex.Orion.Core.Pollers.Memory.SNMP
{
    public class MemoryF5BigIpDashboard : SingleMemoryPollerBase
    {
        public const string PollerType = "N.Memory.SNMP.F5BigIpDashboard";

        public MemoryF5BigIpDashboard() : base(PollerType)
        {
            
        }

        /// <summary>
        /// The two child pollers are created on each poll and run with this poller's globals,
        /// settings, poller settings and credentials.
        /// </summary>
        protected override PollerResultBase DoPoll()
        {
            LogPoll();

            var systemTmmPoller = new MemoryF5BigIpSystemTmm();
            var systemTmmResult = (BasicMemoryResult) systemTmmPoller.DoPoll(this.Globals, this.Settings, PollerSettings, this.Credentials);

            // A failed TMM result is returned unchanged, so the host OIDs are never queried.
            if(systemTmmResult.Outcome != ResultState.Success)
            {
                return systemTmmResult;
            }

            var systemHostPoller = new MemoryF5BigIpSystemHost();
            var systemHostResult = (BasicMemoryResult)systemHostPoller.DoPoll(this.Globals, this.Settings, PollerSettings, this.Credentials);
            if (systemHostResult.Outcome != ResultState.Success)
            {
                return systemHostResult;
            }

            // Total comes from the host poller. Used is TMM used plus the host's used memory
            // beyond the TMM total. Example: TMM total 4000 and used 1000, with host total 8000
            // and used 6000, give used 1000 + (6000 - 4000) = 3000 of 8000.
            return new BasicMemoryResult()
                       {
                           Outcome = ResultState.Success,
                           TotalMemory = systemHostResult.TotalMemory,
                           UsedMemory = systemTmmResult.UsedMemory + (systemHostResult.UsedMemory - systemTmmResult.TotalMemory)
                           
                       };

        }
    }

    public class MemoryF5BigIpSystemHost : SingleMemoryPollerBase
    {
        public const string PollerType = "N.Memory.SNMP.F5BigIpSystemHost";

        public MemoryF5BigIpSystemHost() : base(PollerType)
        {
            
        }

        protected override PollerResultBase DoPoll()
        {
            LogPoll();
            // Reads two scalar instances ending in .0. PollTotalUsed builds the result from them.
            return PollTotalUsed(
                    "1.3.6.1.4.1.3375.2.1.7.1.1.0",
                    "1.3.6.1.4.1.3375.2.1.7.1.2.0");
        }
    }

    public class MemoryHpColubrisUsageInfo : MemoryPollerBase
    {
        public const string PollerType = "N.Memory.SNMP.HpColubrisUsageInfo";

        public override PollerDescription Description
        {
            get { return new PollerDescription() { PollerType = PollerType, ResultType = typeof(BasicMemoryResult).Name }; }
        }

        protected override PollerResultBase CreateResultInstance()
        {
            return new BasicMemoryResult();
        }

        protected override PollerResultBase DoPoll()
        {
            LogPoll();

            // The loop below only assigns values for OIDs present in the returned list, so any OID
            // that is absent leaves its value at 0.
            var coids = TryGetOids(new List<string>()
                                       {
                                           "1.3.6.1.4.1.8744.5.21.1.1.9.0", 
                                           "1.3.6.1.4.1.8744.5.21.1.1.10.0", 
                                           "1.3.6.1.4.1.8744.5.21.1.1.11.0",
                                           "1.3.6.1.4.1.8744.5.21.1.1.12.0"
                                       });
            double totalMemory = 0;
            double tmmReservedMem = 0;
            double memoryCacheReserve = 0;
            double packetBufferCacheReserve = 0;

            foreach (var coid in coids)
            {
                // Matching is by prefix on the returned OID. None of the four prefixes is a prefix
                // of another, so the order of these checks does not change the outcome.
                if (coid.OID.StartsWith("1.3.6.1.4.1.8744.5.21.1.1.9.0"))
                {
                    totalMemory = RecomputeToBytes((double)coid.NumberValue);
                    continue;
                }
                if (coid.OID.StartsWith("1.3.6.1.4.1.8744.5.21.1.1.10.0"))
                {
                    tmmReservedMem = RecomputeToBytes((double)coid.NumberValue);
                    continue;
                }
                if (coid.OID.StartsWith("1.3.6.1.4.1.8744.5.21.1.1.11.0"))
                {
                    memoryCacheReserve = RecomputeToBytes((double)coid.NumberValue);
                    continue;
                }
                if (coid.OID.StartsWith("1.3.6.1.4.1.8744.5.21.1.1.12.0"))
                {
                    packetBufferCacheReserve = RecomputeToBytes((double)coid.NumberValue);
                    continue;
                }
            }

            // A total under 0.1, which covers both missing and zero, gives Failed with -2 values
            // and error 31002.
            if(totalMemory < 0.1)
            {
                return new BasicMemoryResult()
                {
                    Outcome = ResultState.Failed,
                    TotalMemory = -2,
                    UsedMemory = -2,
                    Error = new ResultError(31002, "COLUBRIS-USAGE-INFORMATION-MIB is not supported")
                };
            }

            // Used is the total minus the three reserves, all already scaled. Example: raw total
            // 1000 with reserves 100, 200 and 300 gives (1000 - 600) * 128 = 51200 bytes.
            double usedMem = totalMemory - tmmReservedMem - memoryCacheReserve - packetBufferCacheReserve;

            return new BasicMemoryResult()
            {
                Outcome = ResultState.Success,
                TotalMemory = totalMemory,
                UsedMemory = usedMem
            };

        }

        /// <summary>
        /// Every raw value goes through this multiplication by 128 before any arithmetic.
        /// </summary>
        private double RecomputeToBytes(double value)
        {
            return  value * 128;
        }
    }

    public class MemoryF5BigIpSystemTmm : SingleMemoryPollerBase
    {
        public const string PollerType = "N.Memory.SNMP.F5BigIpSystemTmm";

        public MemoryF5BigIpSystemTmm() : base(PollerType)
        {
            
        }

        protected override PollerResultBase DoPoll()
        {
            LogPoll();
            // Follows the same pattern as the host poller with a different OID pair. The dashboard
            // takes its TotalMemory as the offset it subtracts.
            return PollTotalUsed(
                    "1.3.6.1.4.1.3375.2.1.1.2.1.44.0",
                    "1.3.6.1.4.1.3375.2.1.1.2.1.45.0");
        }
    }

    public class MemoryCpqHostPhysicalMemory : MemoryPollerBase
    {
        public const string PollerType = "N.Memory.SNMP.CpqHostPhysicalMemory";

        protected override PollerResultBase CreateResultInstance()
        {
            return new BasicMemoryResult();
        }

        public override PollerDescription Description
        {
            get { return new PollerDescription() { PollerType = PollerType, ResultType = typeof(BasicMemoryResult).Name }; }
        }

        protected override PollerResultBase DoPoll()
        {
            LogPoll();

            BasicMemoryResult result = new BasicMemoryResult()
            {
                Outcome = ResultState.Failed
            };

            // Both subtrees are walked in full and paired by position, so row i of sizes is
            // matched with row i of free values.
            var sizeSubTreeOids = GetSubTree("1.3.6.1.4.1.232.11.2.13.1.");
            var freeMemorySubTreeOids = GetSubTree("1.3.6.1.4.1.232.11.2.13.2.");

            // Unequal counts, or no rows at all, fail the poll with error code uint.MaxValue and
            // log the message, leaving the -2 defaults in place.
            if (sizeSubTreeOids.Count != freeMemorySubTreeOids.Count || freeMemorySubTreeOids.Count == 0)
            {
                var errorMessage = string.Format("Unable to compute memory for {0}, cpqHoPhysicalMemorySize.Count:{1} != cpqHoPhysicalMemoryFree.Count:{2} or no values returned", Settings.TargetIP, sizeSubTreeOids.Count, freeMemorySubTreeOids.Count);
                result.Outcome = ResultState.Failed;
                result.Error = new ResultError(uint.MaxValue, errorMessage);

                PollerBase.log.Error(errorMessage);

                return result;
            }

            result.TotalMemory = 0d;
            double freeMemory = 0d;

            for (int i = 0; i < sizeSubTreeOids.Count; i++)
            {
                var size = Convert.ToDouble(sizeSubTreeOids[i].NumberValue);
                var free = Convert.ToDouble(freeMemorySubTreeOids[i].NumberValue);
                // A row is skipped entirely when size or free is zero or less. Example: sizes 4096
                // and 2048 with free values 1024 and 0 keep only the first row, giving total 4096
                // and used 3072.
                if (size > 0 && free > 0)
                {
                    result.TotalMemory += size;
                    freeMemory += free;
                }
            }

            result.UsedMemory = result.TotalMemory - freeMemory;

            // Both values are multiplied by 1048576 (1024 * 1024) after the subtraction. In the
            // example, used becomes 3072 * 1048576 = 3221225472.
            result.TotalMemory *= 1048576d;
            result.UsedMemory *= 1048576d;
            result.Outcome = ResultState.Success;
            return result;


        }

        protected override InventoryPollerResult DoInventory()
        {
            try
            {
                // An exact match on this device sysObjectID, after dot correction, is ruled out
                // before any OID probe.
                if (InventorySettings.SysObjectID.CorrectMissingDotInOID().Equals("1.3.6.1.4.1.8072.3.2.10.", StringComparison.OrdinalIgnoreCase))
                {
                    return InventoryPollerResult.NotSupportedResult;
                }

                var oids = GetNextOids(new List<string>()
                                       {
                                           "1.3.6.1.4.1.232.11.2.13.1.",
                                           "1.3.6.1.4.1.232.11.2.13.2.",
                                       });

                // Both GetNext answers must stay inside their own table prefix. Otherwise that
                // table is empty.
                if (oids.Count == 2 &&
                    oids[0].OID.StartsWith("1.3.6.1.4.1.232.11.2.13.1.", StringComparison.OrdinalIgnoreCase) &&
                    oids[1].OID.StartsWith("1.3.6.1.4.1.232.11.2.13.2.", StringComparison.OrdinalIgnoreCase))
                {
                    return InventoryPollerResult.SupportedResult;
                }

                return InventoryPollerResult.NotSupportedResult;
            }
            catch (SnmpResponseException ex)
            {
                // Error 31002 means not supported. Other SNMP errors are rethrown.
                if (ex.ErrorNumber == 31002)//Description of SNMP error: No such instance currently exists at this OID
                {
                    return InventoryPollerResult.NotSupportedResult;
                }
                
                throw;
            }
        }
    }

    public class MemoryApresiaAeos : MemoryPollerBase
    {
        public override PollerDescription Description
        {
            get
            {
                return new PollerDescription()
                {
                    PollerType = PollerType,
                    ResultType = typeof(BasicMemoryResult).Name
                };
            }
        }
        public const string PollerType = "N.Memory.SNMP.ApresiaAeos";
        protected override PollerResultBase CreateResultInstance()
        {
            return new BasicMemoryResult();
        }
        protected override PollerResultBase DoPoll()
        {
            LogPoll();
            // No SNMP request is sent. Every poll reports Success with 0 total and 0 used.
            return new BasicMemoryResult
            {
                Outcome = ResultState.Success,
                TotalMemory = 0,
                UsedMemory = 0
            };
        }
        protected override InventoryPollerResult DoInventory()
        {
            // Support depends only on this prefix, checked with the default StartsWith and without
            // the dot correction used elsewhere.
            if (this.InventorySettings.SysObjectID.StartsWith("1.3.6.1.4.1.278."))
            {
                return InventoryPollerResult.SupportedResult;
            }
            return InventoryPollerResult.NotSupportedResult;
        }
    }
}
