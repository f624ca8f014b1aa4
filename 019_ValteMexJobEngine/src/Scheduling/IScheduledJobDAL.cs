/*
 * Defines the store of scheduled jobs, which also serves throttle job descriptions: jobs are
 * added, have their execution or definition updated, are removed singly or in batches, and are
 * enumerated or found by id.
 */
using System;
using ValteMex.JobEngine.Throttling;

namespace ValteMex.JobEngine.Scheduling
{
    /// <summary>
    /// Stored scheduled jobs; they outlive a restart of the engine.
    /// </summary>
    public interface IScheduledJobDAL : IThrottleJobDescriptionDAL
    {
        void AddScheduledJob(ScheduledJobInfo jobInfo);

        void UpdateScheduledJobExecution(ScheduledJobInfo jobInfo);

        bool RemoveScheduledJob(Guid jobId);

        int RemoveScheduledJobs(Guid[] jobIds);

        void UpdateScheduledJob(Guid jobId, ScheduledJob scheduledJob, DateTime nextExecution, bool updateNextExecution);

        ScheduledJobInfo[] EnumerateScheduledJobs();

        ScheduledJobInfo FindJobByJobId(Guid jobId);
    }
}
