/*
 * Keeps PerfCounterInstance items in a serializable list, built empty, copied from any sequence,
 * or converted one by one from a VMwarePerformanceCounterValueCollection.
 */
using System.Collections.Generic;

namespace ValteMex.VIM.Common
{
    using VMWareAPI;

    [System.Serializable]
    public class PerfCounterInstanceCollection : List<PerfCounterInstance>
    {
        #region constructors

        public PerfCounterInstanceCollection()
        {
        }

        public PerfCounterInstanceCollection(IEnumerable<PerfCounterInstance> perfCounterInstanceList)
        {
            // List.AddRange keeps the source order and throws ArgumentNullException if the
            // sequence is null.
            AddRange(perfCounterInstanceList);
        } // PerfCounterInstanceCollection()

        public PerfCounterInstanceCollection(VMwarePerformanceCounterValueCollection vmwarePerformanceCounterValueCollection)
        {
            foreach (VMwarePerformanceCounterValue perfCounter in vmwarePerformanceCounterValueCollection)
            {
                // Each value is cast to PerfCounterInstance and appended in enumeration order.
                Add((PerfCounterInstance)perfCounter);
            } // foreach
        } // PerfCounterInstanceCollection()

        #endregion
    }
}
