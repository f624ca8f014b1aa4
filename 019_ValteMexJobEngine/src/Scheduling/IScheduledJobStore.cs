/*
 * Job store that adds, updates and removes jobs by ID, ID array or product namespace. It records
 * execution, completion and scheduling, finds jobs by ID, takes the next job and enumerates all or
 * running jobs.
 */
using System;

namespace ValteMex.JobEngine.Scheduling
{
    public interface IScheduledJobStore
    {
        void AddJob(Guid jobId, ScheduledJob scheduledJob);        
        bool RemoveJob(Guid jobId);
		bool RemoveJobs(Guid[] jobIds);
		void RemoveJobs(string productNamespace);

        void UpdateJob(Guid jobId, ScheduledJob scheduledJob, bool executeImmediately);

        void UpdateScheduledJobExecution(ScheduledJobInfo job);
        void JobCompleted(ScheduledJobInfo job);
        void ScheduleJob(ScheduledJobInfo job);

        ScheduledJobInfo FindJobByJobId(Guid jobId);
        /// <summary>
        /// Try pattern: the returned bool reports whether a next job was found.
        /// </summary>
        bool TryGetNextJob(out ScheduledJobInfo jobInfo);
        TimeSpan GetActualDelta();
        ScheduledJobInfo[] EnumerateScheduledJobs();
        ScheduledJobInfo[] EnumerateRunningScheduledJobs();
    }
}
