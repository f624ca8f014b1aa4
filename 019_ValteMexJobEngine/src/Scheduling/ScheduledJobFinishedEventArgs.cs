using System;

namespace ValteMex.JobEngine.Scheduling
{
    /// <summary>
    /// Results for one notification address. A handler that could not deliver them sets
    /// KeepJobResults, and they are offered again later.
    /// </summary>
    internal class ScheduledJobFinishedEventArgs : EventArgs
    {
        public ScheduledJobFinishedEventArgs(Uri notificationUri, FinishedJobInfo[] finishedJobs)
        {
            NotificationUri = notificationUri;
            FinishedJobs = finishedJobs;
        }

        public Uri NotificationUri { get; private set; }

        public FinishedJobInfo[] FinishedJobs { get; private set; }

        public bool KeepJobResults { get; set; }
    }
}
