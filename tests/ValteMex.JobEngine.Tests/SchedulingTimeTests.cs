/*
 * Checks how ScheduledJob turns run-at times and cron expressions given in its TimeZoneInfo into
 * UTC instants, and how ScheduledJobStore handles jobs whose next execution had already passed
 * when it loads them. Overdue jobs are expected to move forward to their next slot rather than
 * start at once.
 */
using System;
using System.Linq;
using ValteMex.JobEngine.Scheduling;
using Xunit;

namespace ValteMex.JobEngine.Tests
{
    public class SchedulingTimeTests
    {
        private static readonly JobDescription Description = new JobDescription { TypeName = "T, A" };

        [Fact]
        public void RunTimesAndCronOccurrencesFollowTheJobsTimeZone()
        {
            // Etc/GMT-2 is two hours ahead of UTC (the IANA sign is inverted) and has no daylight
            // saving, so the results do not depend on the date chosen.
            var zone = TimeZoneInfo.FindSystemTimeZoneById("Etc/GMT-2");
            var job = new ScheduledJob(Description, new DateTime(2000, 1, 1, 3, 30, 0), "net.tcp://127.0.0.1:1/x", null) { TimeZoneInfo = zone };
            Assert.Equal(JobScheduleMethod.RunAtTime, job.ScheduleMethod());
            // 03:30 at UTC+2 is 01:30 UTC.
            Assert.Equal(new DateTime(2024, 5, 10, 1, 30, 0), job.GetScheduleRunAt(new DateTime(2024, 5, 10, 0, 10, 0)));

            var cron = new ScheduledJob(Description, "0 6 * * *", "net.tcp://127.0.0.1:1/x", null) { TimeZoneInfo = zone };
            // Cron "0 6 * * *" fires at 06:00 in the zone, which is 04:00 UTC; starting from
            // exactly 04:00 UTC on 10 May, the next occurrence is expected on 11 May, so an
            // occurrence equal to the start time is not returned.
            Assert.Equal(new DateTime(2024, 5, 11, 4, 0, 0), cron.GetNextCronOccurence(new DateTime(2024, 5, 10, 4, 0, 0)));
        }

        [Fact]
        public void JobsOverdueWhenTheStoreLoadsAreMovedAheadNotRunAtOnce()
        {
            // All times are relative to the current time, so the overdue cases hold whenever the
            // test runs.
            DateTime now = DateTime.UtcNow;
            var dal = new InMemoryScheduledJobDal();
            var runAt = new ScheduledJob(Description, now.AddHours(-1), "net.tcp://127.0.0.1:1/x", null);
            var cron = new ScheduledJob(Description, "*/5 * * * *", "net.tcp://127.0.0.1:1/x", null);
            var frequency = new ScheduledJob(Description, TimeSpan.FromMinutes(10), "net.tcp://127.0.0.1:1/x", null);
            dal.Jobs.Add(new ScheduledJobInfo(Guid.NewGuid(), runAt, now.AddDays(-3), now.AddDays(-2), 0));
            dal.Jobs.Add(new ScheduledJobInfo(Guid.NewGuid(), cron, now.AddDays(-3), now.AddDays(-2), 0));
            dal.Jobs.Add(new ScheduledJobInfo(Guid.NewGuid(), frequency, now.AddDays(-3), now.AddDays(-2), 0));

            ScheduledJobInfo[] loaded = new ScheduledJobStore(dal).EnumerateScheduledJobs();

            // The run-at job, two days overdue, is expected tomorrow at its own time of day.
            Assert.Equal(now.Date.AddDays(1) + runAt.RunAtTime.TimeOfDay, loaded.Single(n => n.ScheduledJob == runAt).NextExecution);
            DateTime nextCron = loaded.Single(n => n.ScheduledJob == cron).NextExecution;
            // The cron job moves to the next five-minute mark: no later than five minutes from
            // now, and with minutes divisible by 5.
            Assert.InRange(nextCron, now, now.AddMinutes(5));
            Assert.Equal(0, nextCron.Minute % 5);
            // The frequency job is expected no later than one period ahead, with one second of
            // slack before the captured now.
            Assert.InRange(loaded.Single(n => n.ScheduledJob == frequency).NextExecution, now.AddSeconds(-1), now.AddMinutes(10));
        }
    }
}
