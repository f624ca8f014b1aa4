using System;
using ValteMex.JobEngine;
using ValteMex.Logging;

namespace ValteMex.NTM.JobSchedulingService
{
    /// <summary>
    /// The notification address of the scheduled jobs: hands the job engine's progress and
    /// results on to the running scheduling service.
    /// </summary>
    public class SchedulerEventsListenerService : IJobSchedulerEvents
    {
        private static readonly Log log = new Log();

        /// <summary>
        /// A result that cannot be kept is logged and skipped, so it does not hold back the other
        /// results of the batch.
        /// </summary>
        public void OnJobFinished(FinishedJobInfo[] jobFinishedInfo)
        {
            foreach (FinishedJobInfo finishedJob in jobFinishedInfo)
            {
                try
                {
                    JobSchedulingService.Current.AddJobResult(finishedJob);
                }
                catch (Exception ex)
                {
                    log.Error(string.Format("Result of job {0} could not be kept", finishedJob.ScheduledJobId), ex);
                }
            }
        }

        public void OnJobProgress(JobProgress[] jobProgress)
        {
            foreach (JobProgress progress in jobProgress)
            {
                JobSchedulingService.Current.AddJobProgress(progress);
            }
        }
    }
}
