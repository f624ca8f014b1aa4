/*
 * Checks that ScheduledJobDAL writes cron and frequency jobs to a fresh SQLite database and reads
 * them back with their schedule, job settings and updated next execution, and that
 * RemoveScheduledJobs deletes several at once. The DataDirectory value is set on the app domain
 * first, then the empty database file is copied into that temporary folder and restored, all
 * before the first DAL is created.
 */
using System;
using System.IO;
using System.Linq;
using ValteMex.JobEngine.Data;
using ValteMex.JobEngine.Scheduling;
using Xunit;

namespace ValteMex.JobEngine.Tests
{
    public class ScheduledJobPersistenceTests
    {
        [Fact]
        public void StoredJobsKeepTheirScheduleAndAreRemovedTogether()
        {
            string dataDirectory = Path.Combine(Path.GetTempPath(), "JobEngineDalTest-" + Guid.NewGuid().ToString("N"));
            AppDomain.CurrentDomain.SetData("DataDirectory", dataDirectory);
            SQLiteHelper.CopyEmptyDatabaseFile(AppDomain.CurrentDomain.BaseDirectory, dataDirectory);
            SQLiteHelper.RestoreEmptyDatabase();

            var cron = new ScheduledJob(new JobDescription { TypeName = "T, A", JobDetailConfiguration = "<c/>" }, "*/5 * * * *", "net.tcp://127.0.0.1:1/x", "s1")
            {
                TimeZoneInfo = TimeZoneInfo.Utc,
                End = new DateTime(2030, 1, 1)
            };
            var frequency = new ScheduledJob(new JobDescription { TypeName = "T, A" }, TimeSpan.FromMinutes(7), "net.tcp://127.0.0.1:1/x", "s2");
            var cronInfo = new ScheduledJobInfo(Guid.NewGuid(), cron, new DateTime(2024, 1, 1), new DateTime(2024, 1, 2), 0);
            var frequencyInfo = new ScheduledJobInfo(Guid.NewGuid(), frequency, new DateTime(2024, 1, 1), new DateTime(2024, 1, 3), 0);

            var dal = new ScheduledJobDAL();
            dal.AddScheduledJob(frequencyInfo);
            dal.AddScheduledJob(cronInfo);
            // Only the cron job's next execution is changed and saved, from 2 to 4 January, and
            // the read-back must show the new date.
            cronInfo.NextExecution = new DateTime(2024, 1, 4);
            dal.UpdateScheduledJobExecution(cronInfo);

            ScheduledJobInfo[] stored = new ScheduledJobDAL().EnumerateScheduledJobs();
            // The expected order, frequency then cron, is both their insert order and their
            // next-execution order (3 January, then 4 January).
            Assert.Equal(new[] { frequencyInfo.Id, cronInfo.Id }, stored.Select(n => n.Id));
            ScheduledJobInfo storedCron = stored[1];
            Assert.Equal(new DateTime(2024, 1, 4), storedCron.NextExecution);
            Assert.Equal("*/5 * * * *", storedCron.ScheduledJob.CronExpression);
            Assert.Equal(new DateTime(2030, 1, 1), storedCron.ScheduledJob.End);
            Assert.Equal("<c/>", storedCron.ScheduledJob.Job.JobDetailConfiguration);
            Assert.Equal(TimeSpan.FromMinutes(7), stored[0].ScheduledJob.Frequency);

            // The number of removed rows is returned: both ids exist, so 2.
            Assert.Equal(2, dal.RemoveScheduledJobs(new[] { cronInfo.Id, frequencyInfo.Id }));
            Assert.Empty(dal.EnumerateScheduledJobs());
        }
    }
}
