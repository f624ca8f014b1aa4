/*
 * Stores the final state and completion time of each finished execution; DeleteJobs removes
 * entries by a threshold time.
 */
using System;

namespace ValteMex.JobEngine.Engine
{
    internal interface IJobExecutionHistoryDAL
    {
        void AddJob(Guid executionId, JobState status, DateTime completeTime);

        void DeleteJobs(DateTime threshold);
    }
}
