using System;

namespace ValteMex.JobEngine.Scheduling
{
    internal class ScheduledJobExecutionDelayEventArgs : EventArgs
    {
        public ScheduledJobExecutionDelayEventArgs(int averageDelay)
        {
            AverageDelay = averageDelay;
        }

        /// <summary>
        /// Average start delay of the last jobs, in milliseconds.
        /// </summary>
        public int AverageDelay { get; private set; }
    }
}
