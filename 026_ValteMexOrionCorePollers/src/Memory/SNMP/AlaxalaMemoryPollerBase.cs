/*
 * Base for SNMP memory pollers that sum a table of total values and a table of used values into a
 * BasicMemoryResult, multiplying each value by 1024. A derived class passes the poller type and
 * the two base OIDs to the constructor, and supplies a SysObjectID prefix through the abstract
 * property. DoInventory decides support from that prefix and a GetNext probe of both OIDs. DoPoll
 * walks both subtrees on each poll.
 */
using System;
using System.Collections.Generic;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Pollers.Framework.SNMP;

namespace ValteMex.Orion.Core.Pollers.Memory.SNMP
{
    public abstract class AlaxalaMemoryPollerBase : MemoryPollerBase
    {
        private string pollerType;
        private string totalMemoryOid;
        private string usedMemoryOid;

        /// <summary>
        /// A null or empty value skips the device-type check in DoInventory, so only the OID probe
        /// remains.
        /// </summary>
        public abstract string SysObjectID { get; }
        
        /// <summary>
        /// Only pollerType is checked. The two OIDs are stored as given and serve both as subtree
        /// roots and as GetNext starting points.
        /// </summary>
        public AlaxalaMemoryPollerBase(string pollerType ,string totalMemoryOid, string usedMemoryOid)
        {
            if (string.IsNullOrEmpty(pollerType))
                throw new ArgumentNullException("pollerType");
            this.pollerType = pollerType;
            this.totalMemoryOid = totalMemoryOid;
            this.usedMemoryOid = usedMemoryOid;
        }

        protected override PollerResultBase CreateResultInstance()
        {
            return new BasicMemoryResult();
        }

        public override PollerDescription Description
        {
            get
            {
                return new PollerDescription()
                {
                    PollerType = pollerType,
                    ResultType = typeof(BasicMemoryResult).Name
                };
            }
        }

        protected override PollerResultBase DoPoll()
        {
            LogPoll();

            double totalMemory = 0;

            // Each row under the total OID is scaled through RecomputeFreeMemory, and rows that
            // come out zero or negative are left out. Example: rows 512, 0 and 256 give (512 +
            // 256) * 1024 = 786432.
            foreach (var oid in GetSubTree(totalMemoryOid))
            {
                    var recalc = RecomputeFreeMemory((double)oid.NumberValue);

                    if (recalc > 0)
                    {
                        totalMemory += recalc;
                    }
            }

            double freeMemory = 0;

            // The used subtree is summed the same way, and freeMemory is stored as UsedMemory.
            foreach (var oid in GetSubTree(usedMemoryOid))
            {
                    var recalc = RecomputeFreeMemory((double)oid.NumberValue);

                    if (recalc > 0)
                    {
                        freeMemory += recalc;
                    }
            }

            // If either sum stays at 0, including when a subtree is empty, the poll is marked
            // Failed but the sums are still returned.
            return new BasicMemoryResult()
                       {
                           Outcome = (totalMemory <= 0 || freeMemory <= 0) ? ResultState.Failed : ResultState.Success,
                           TotalMemory = totalMemory,
                           UsedMemory = freeMemory
                       };
        }

        protected override InventoryPollerResult DoInventory()
        {
            try
            {
                // The device's sysObjectID is normalized with CorrectMissingDotInOID and compared
                // as a case-insensitive prefix.
                if (!string.IsNullOrEmpty(SysObjectID) && 
                    !InventorySettings.SysObjectID.CorrectMissingDotInOID().StartsWith(SysObjectID,StringComparison.OrdinalIgnoreCase))
                {
                    return InventoryPollerResult.NotSupportedResult;
                }

                var oids = GetNextOids(new List<string>()
                                           {
                                              totalMemoryOid,
                                              usedMemoryOid
                                           });

                // GetNext returns the next existing OID. A prefix match therefore shows that each
                // table has at least one row, while an answer outside the prefix means the walk
                // ran past an empty table.
                if (oids.Count == 2 && 
                    oids[0].OID.StartsWith(totalMemoryOid, StringComparison.OrdinalIgnoreCase) &&
                    oids[1].OID.StartsWith(usedMemoryOid, StringComparison.OrdinalIgnoreCase))
                {
                    return InventoryPollerResult.SupportedResult;
                }

                return InventoryPollerResult.NotSupportedResult;
            }
            catch (SnmpResponseException ex)
            {
                // Error 31002 counts as not supported. Any other SNMP error propagates.
                if (ex.ErrorNumber == 31002)//Description of SNMP error: No such instance currently exists at this OID
                {
                    return InventoryPollerResult.NotSupportedResult;
                }
                
                throw;
            }
        }
        
        public virtual double RecomputeUsedMemory(double value)
        {
            return value * 1024;
        }

        public virtual double RecomputeFreeMemory(double value)
        {
            return value * 1024;
        }
    }

}
