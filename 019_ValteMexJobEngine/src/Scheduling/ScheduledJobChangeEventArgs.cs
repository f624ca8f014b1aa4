/*
 * Carries a scheduled job's id and the journal action it went through; JobScheduler counts Started
 * as a submission, anything else as finished.
 */
using System;

namespace ValteMex.JobEngine.Scheduling
{
    internal class ScheduledJobChangeEventArgs : EventArgs
    {
        public ScheduledJobChangeEventArgs(Guid scheduledJobId, JournalAction action)
        {
            ScheduledJobId = scheduledJobId;
            Action = action;
        }

        public Guid ScheduledJobId { get; private set; }

        public JournalAction Action { get; private set; }
    }
}
