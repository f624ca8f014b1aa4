/*
 * Event data for a task run's progress: a percentage, a description and whether the run has
 * finished, all set only by the constructor.
 */
using System;

namespace ValteMex.Diagnostics
{
    internal class RunTasksStatusChangedEventArgs : EventArgs
    {
        public RunTasksStatusChangedEventArgs(int percentCompleted, string description, bool finished)
        {
            PercentCompleted = percentCompleted;
            Description = description;
            Finished = finished;
        }

        public int PercentCompleted { get; private set; }

        public string Description { get; private set; }

        public bool Finished { get; private set; }
    }
}
