using System.Collections.Generic;

using ValteMex.Net.SNMP;
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.Pollers.Memory.SNMP
{
    /// <summary>
    /// Reads used and free values, each rescaled by the base class, and reports their sum as the
    /// total.
    /// </summary>
    public class MemoryHuaweiH3cRouter : SingleMemoryPollerBase
    {
        public const string PollerType = "N.Memory.SNMP.HuaweiH3CRouter";

        public MemoryHuaweiH3cRouter()
            : base(PollerType)
        {
        }

        protected override PollerResultBase DoPoll()
        {
            LogPoll();

            // The order matters: index 0 is taken as used and index 1 as free.
            List<COID> oidOuts = GetOids(new List<string> { "1.3.6.1.4.1.2011.2.2.5.1.0", "1.3.6.1.4.1.2011.2.2.5.2.0" });
            var memoryUsage = RecomputeTotalMemory((double)oidOuts[0].NumberValue);
            var availableMemory = RecomputeFreeMemory((double)oidOuts[1].NumberValue);


            // Since the standard implementation does't sum free memory with used memory
            // we have to override the DoPoll method to work around the issue
            var totalMemory = memoryUsage + availableMemory;

            return new BasicMemoryResult
            {
                Outcome = ResultState.Success,
                TotalMemory = totalMemory,
                UsedMemory = memoryUsage
            };
        }
    }
}
