/*
 * Gets Juniper ERX memory as a percentage of used heap applied to a total size. The total is read
 * from a primary scalar, and a second scalar in KB is used as a fallback.
 */
using System;
using System.Collections.Generic;

using ValteMex.Net.SNMP;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Pollers.Framework.SNMP;

namespace ValteMex.Orion.Core.Pollers.Memory.SNMP
{
    public class MemoryJuniperERX : MemoryPollerBase
    {
        public const string PollerType = "N.Memory.SNMP.JuniperERX";

        protected override PollerResultBase DoPoll()
        {
            LogPoll();
            double totalMemory = 0;
            double usedMemory = 0;

            // The three values are read by position from one get, so index 0 is the percent, 1 the
            // primary total and 2 the KB fallback.
            List<COID> oids = GetOids(new List<string>
            {
             "1.3.6.1.4.1.4874.2.2.2.1.1.3.0", // PercUsedHeapMemory
             "1.3.6.1.4.1.4874.2.2.2.1.1.4.0",
             "1.3.6.1.4.1.4874.2.2.2.1.1.23.0" // TotalPhysicalMemoryKb
            });
            usedMemory = Convert.ToDouble(oids[0].NumberValue);

            totalMemory = Convert.ToDouble(oids[1].NumberValue);
            // A negative primary total switches to the KB scalar times 1024. A zero total is kept,
            // which makes used memory 0.
            if (totalMemory < 0)
            {
                totalMemory = Convert.ToDouble(oids[2].NumberValue) * 1024;
            }

            // Used memory is a percentage of the total. For example, 40 percent of 1,000,000 gives
            // 400,000.
            return new BasicMemoryResult
            {
                Outcome = ResultState.Success,
                TotalMemory = totalMemory,
                UsedMemory = (usedMemory / 100) * totalMemory
            };
        }

        public override PollerDescription Description
        {
            get
            {
                return new PollerDescription
                {
                    PollerType = PollerType,
                    ResultType = typeof(BasicMemoryResult).Name
                };
            }
        }

        protected override PollerResultBase CreateResultInstance()
        {
            return new BasicMemoryResult();
        }
    }
}
