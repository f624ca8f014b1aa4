/*
 * Keeps scheduled jobs in a plain list so stores, schedulers and throttle calculators can run
 * without a database; tests fill Jobs directly or through AddScheduledJob.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValteMex.JobEngine.Scheduling;
using ValteMex.JobEngine.Throttling;

namespace ValteMex.JobEngine.Tests
{
    /// <summary>
    /// Stored jobs for a store under test, without a database.
    /// </summary>
    internal class InMemoryScheduledJobDal : IScheduledJobDAL
    {
        public List<ScheduledJobInfo> Jobs { get; } = new List<ScheduledJobInfo>();

        public void AddScheduledJob(ScheduledJobInfo jobInfo) => Jobs.Add(jobInfo);

        /// <summary>
        /// Does nothing: only changes made directly to the ScheduledJobInfo objects in the list
        /// show up here.
        /// </summary>
        public void UpdateScheduledJobExecution(ScheduledJobInfo jobInfo)
        {
        }

        public bool RemoveScheduledJob(Guid jobId) => Jobs.RemoveAll(n => n.Id == jobId) > 0;

        public int RemoveScheduledJobs(Guid[] jobIds) => Jobs.RemoveAll(n => jobIds.Contains(n.Id));

        public void UpdateScheduledJob(Guid jobId, ScheduledJob scheduledJob, DateTime nextExecution, bool updateNextExecution)
        {
        }

        /// <summary>
        /// Returns a new array ordered by NextExecution, earliest first.
        /// </summary>
        public ScheduledJobInfo[] EnumerateScheduledJobs() => Jobs.OrderBy(n => n.NextExecution).ToArray();

        /// <summary>
        /// Single throws when the id is absent or occurs twice, whereas RemoveScheduledJob just
        /// returns false when nothing matched.
        /// </summary>
        public ScheduledJobInfo FindJobByJobId(Guid jobId) => Jobs.Single(n => n.Id == jobId);

        public IEnumerable<ThrottleJobDescription> GetThrottleJobDescriptions() => Jobs.Select(n => ThrottleJobDescription.FromScheduledJob(n.Id, n.ScheduledJob));
    }
}
