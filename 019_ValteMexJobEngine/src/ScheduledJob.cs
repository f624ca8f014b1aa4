using System;
using System.Runtime.Serialization;
using NCrontab;

namespace ValteMex.JobEngine
{
    /// <summary>
    /// A job with its schedule: every Frequency, daily at RunAtTime, or on a cron expression. A
    /// zero frequency without run time or cron expression runs the job once. Times are UTC unless
    /// a time zone is given for the run time and the cron expression.
    /// </summary>
    [DataContract(Name = "ScheduledJob", Namespace = "http://schemas.valtemex.com/2007/10/jobengine")]
    public class ScheduledJob
    {
        public ScheduledJob()
        {
        }

        public ScheduledJob(JobDescription job, TimeSpan frequency, string notificationAddress, string state)
        {
            Job = job;
            Frequency = frequency;
            NotificationAddress = notificationAddress;
            State = state;
        }

        public ScheduledJob(JobDescription job, DateTime runAtTime, string notificationAddress, string state)
        {
            Job = job;
            RunAtTime = runAtTime;
            NotificationAddress = notificationAddress;
            State = state;
        }

        public ScheduledJob(JobDescription job, string cronExpression, string notificationAddress, string state)
        {
            Job = job;
            CronExpression = cronExpression;
            NotificationAddress = notificationAddress;
            State = state;
        }

        [DataMember]
        public JobDescription Job { get; set; }

        [DataMember]
        public TimeSpan Frequency { get; set; }

        /// <summary>
        /// Time of day the job runs; DateTime.MinValue when the job has no run time.
        /// </summary>
        [DataMember]
        public DateTime RunAtTime { get; set; }

        [DataMember]
        public string CronExpression { get; set; }

        [DataMember]
        private string TimeZoneId { get; set; }

        public TimeZoneInfo TimeZoneInfo
        {
            get { return string.IsNullOrEmpty(TimeZoneId) ? null : TimeZoneInfo.FindSystemTimeZoneById(TimeZoneId); }
            set { TimeZoneId = value == null ? null : value.Id; }
        }

        /// <summary>
        /// No execution before Start and none from End on; DateTime.MinValue leaves either open.
        /// </summary>
        [DataMember]
        public DateTime Start { get; set; }

        [DataMember]
        public DateTime End { get; set; }

        /// <summary>
        /// Address of the IJobSchedulerEvents listener that receives the results.
        /// </summary>
        [DataMember]
        public string NotificationAddress { get; set; }

        /// <summary>
        /// Caller's state, handed back with every result.
        /// </summary>
        [DataMember]
        public string State { get; set; }

        /// <summary>
        /// Delay of the first execution after the job is added.
        /// </summary>
        [DataMember]
        public TimeSpan InitialWait { get; set; }

        public bool IsOneShot
        {
            get { return IsOneTimeJob(); }
        }

        public bool IsOneTimeJob()
        {
            return ScheduleMethod() == JobScheduleMethod.Frequency && Frequency == TimeSpan.Zero;
        }

        public JobScheduleMethod ScheduleMethod()
        {
            if (RunAtTime != DateTime.MinValue)
                return JobScheduleMethod.RunAtTime;
            if (!string.IsNullOrEmpty(CronExpression))
                return JobScheduleMethod.CronExpression;
            return JobScheduleMethod.Frequency;
        }

        /// <summary>
        /// The given time, or Start when that is later.
        /// </summary>
        public DateTime GetScheduleStartTime(DateTime time)
        {
            return Start != DateTime.MinValue && Start > time ? Start : time;
        }

        public bool IsScheduleEndTime(DateTime time)
        {
            return End != DateTime.MinValue && time >= End;
        }

        /// <summary>
        /// The run time of day on the date of the given time.
        /// </summary>
        public DateTime GetScheduleRunAt(DateTime time)
        {
            TimeZoneInfo zone = TimeZoneInfo;
            if (zone == null)
                return time.Date + RunAtTime.TimeOfDay;

            DateTime local = TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(time, DateTimeKind.Utc), zone);
            return TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(local.Date + RunAtTime.TimeOfDay, DateTimeKind.Unspecified), zone);
        }

        /// <summary>
        /// The first cron occurrence after the given time.
        /// </summary>
        public DateTime GetNextCronOccurence(DateTime time)
        {
            CrontabSchedule schedule = CrontabSchedule.Parse(CronExpression);
            TimeZoneInfo zone = TimeZoneInfo;
            if (zone == null)
                return schedule.GetNextOccurrence(time);

            DateTime local = TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(time, DateTimeKind.Utc), zone);
            return TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(schedule.GetNextOccurrence(local), DateTimeKind.Unspecified), zone);
        }

        /// <summary>
        /// When a one-time job added now runs.
        /// </summary>
        public DateTime GetRunOnceTime()
        {
            return GetScheduleStartTime(DateTime.UtcNow) + InitialWait.Duration();
        }
    }
}
