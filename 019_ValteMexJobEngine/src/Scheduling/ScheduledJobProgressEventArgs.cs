/*
 * Carries one progress report of a scheduled job: its id, the address to notify, and the progress
 * and state texts. The constructor takes progress before state, the reverse of ProcessJobProgress.
 */
using System;

namespace ValteMex.JobEngine.Scheduling
{
    internal class ScheduledJobProgressEventArgs : EventArgs
    {
        public ScheduledJobProgressEventArgs(Guid scheduledJobId, Uri notificationUri, string progress, string state)
        {
            ScheduledJobId = scheduledJobId;
            NotificationUri = notificationUri;
            Progress = progress;
            State = state;
        }

        public Guid ScheduledJobId { get; private set; }

        public Uri NotificationUri { get; private set; }

        public string Progress { get; private set; }

        public string State { get; private set; }
    }
}
