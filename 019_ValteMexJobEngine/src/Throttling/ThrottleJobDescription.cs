/*
 * A snapshot of the fields of a scheduled job that throttling works with: schedule method,
 * frequency, throttle group, weight and namespace, keyed by a job id. The constructor checks
 * nothing, so a null group or namespace is kept as given. FromScheduledJob reads these values from
 * the job when it is called. The job id is passed in separately and is not read from the job.
 */
using System;

namespace ValteMex.JobEngine.Throttling
{
    public class ThrottleJobDescription
    {
        public ThrottleJobDescription(Guid jobId, JobScheduleMethod scheduleMethod, TimeSpan frequency, string throttleGroup, float weight, string jobNamespace)
        {
            JobId = jobId;
            ScheduleMethod = scheduleMethod;
            Frequency = frequency;
            ThrottleGroup = throttleGroup;
            Weight = weight;
            JobNamespace = jobNamespace;
        }

        public Guid JobId { get; private set; }

        public JobScheduleMethod ScheduleMethod { get; private set; }
        public TimeSpan Frequency { get; private set; }
        public string ThrottleGroup { get; private set; }
        public float Weight { get; private set; }
        public string JobNamespace { get; private set; }

        #region static constructors

        public static ThrottleJobDescription
            FromScheduledJob(Guid jobId, ValteMex.JobEngine.ScheduledJob job)
        {
            return new ThrottleJobDescription(jobId, job.ScheduleMethod(), job.Frequency, job.Job.ThrottleGroup,
                job.Job.JobWeight, job.Job.JobNamespace);
        }

        #endregion static contructors
    }
}
