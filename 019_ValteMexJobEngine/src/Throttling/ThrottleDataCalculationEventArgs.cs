/*
 * Event arguments that carry one ThrottleData result, which must not be null.
 */
using System;

namespace ValteMex.JobEngine.Throttling
{
    public class ThrottleDataCalculationEventArgs : EventArgs
    {
        public ThrottleDataCalculationEventArgs(ThrottleData data)
        {
            if (data == null) throw new ArgumentNullException("data");
            this.Data = data;
        }

        public ThrottleData Data { get; private set; }
    }
}
