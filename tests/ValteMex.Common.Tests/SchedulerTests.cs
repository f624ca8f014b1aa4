/*
 * Exercises the scheduler and its task types. One test has the shared scheduler run a periodic
 * task on its own thread. The others check how ScheduledTask computes its next run after a failed
 * run, with a first-run delay, at a fixed time of day, and from a cron expression bounded by a
 * start and an end. Only the first test starts the scheduler; the rest call Run or GetNextRunTime
 * on the task directly.
 */
using System;
using System.Threading;
using ValteMex.Common.Utility;
using Xunit;

namespace ValteMex.Common.Tests
{
    public class SchedulerTests
    {
        [Fact]
        public void TheSchedulerRunsAnAddedPeriodicTaskUntilItIsRemoved()
        {
            int runs = 0;
            ManualResetEvent shutdown = new ManualResetEvent(false);
            // Scheduler.Instance is shared, so End sits in the finally and stops it even when
            // waiting or removal throws.
            Scheduler.Instance.Begin(shutdown);
            try
            {
                // The callback runs off the test thread, hence Interlocked on the counter.
                Scheduler.Instance.Add(new ScheduledTask("periodic", state => Interlocked.Increment(ref runs), null, TimeSpan.FromMilliseconds(100)), true);
                // SpinUntil's result is not checked; the assertion below fails if three runs did
                // not happen within 10 seconds.
                SpinWait.SpinUntil(() => runs >= 3, TimeSpan.FromSeconds(10));
                Scheduler.Instance.Remove("periodic");
            }
            finally
            {
                Scheduler.Instance.End();
            }

            Assert.True(runs >= 3);
        }

        [Fact]
        public void AFailedRunIsRetriedAfterTheRetryInterval()
        {
            ScheduledTask task = new ScheduledTask("retry", state => { throw new InvalidOperationException(); }, null,
                TimeSpan.FromHours(1), TimeSpan.FromMinutes(1));

            // Run keeps the thrown exception as LastRunResult instead of letting it escape, so the
            // asserts below can run.
            task.Run();

            Assert.IsType<InvalidOperationException>(task.LastRunResult);
            Assert.Equal(DateTime.MinValue, task.LastSuccessfulRunTime);
            // After a failure, the 1-minute retry interval sets the next run, not the 1-hour
            // period.
            Assert.Equal(task.LastRunTime + TimeSpan.FromMinutes(1), task.GetNextRunTime());
        }

        [Fact]
        public void ADelayedTaskFirstRunsAfterTheDelay()
        {
            DateTime before = DateTime.Now;
            ScheduledTask task = new ScheduledTask("delayed", state => { }, null, TimeSpan.FromHours(1), TimeSpan.FromHours(1), TimeSpan.FromMinutes(5));

            TimeSpan untilFirstRun = task.GetNextRunTime() - before;

            // The extra 0.1 minute covers the time between reading before and building the task.
            Assert.InRange(untilFirstRun, TimeSpan.FromMinutes(5), TimeSpan.FromMinutes(5.1));
        }

        [Fact]
        public void AnExactTimeTaskRunsAtThatTimeOfDayAfterTheLastRun()
        {
            // Only the time of day, 03:30, is used; the date part plays no part in the expected
            // next run.
            ScheduledTaskInExactTime task = new ScheduledTaskInExactTime("exact", state => { }, null, new DateTime(2000, 1, 1, 3, 30, 0));

            DateTime next = task.GetNextRunTime();

            Assert.Equal(new TimeSpan(3, 30, 0), next.TimeOfDay);
            Assert.InRange(next - DateTime.Now, TimeSpan.Zero, TimeSpan.FromDays(1));
        }

        [Fact]
        public void ACronTaskFollowsItsScheduleBetweenItsStartAndEnd()
        {
            DateTime start = new DateTime(2024, 1, 1, 10, 7, 0);
            ScheduledTask task = new ScheduledTask("cron", state => { }, null, "*/15 * * * *", start, start.AddHours(1), null);
            ScheduledTask ended = new ScheduledTask("cron", state => { }, null, "0 0 1 1 *", start, start.AddHours(1), null);

            Assert.True(task.CronModeEnabled);
            // From 10:07, the next multiple of 15 minutes is 10:15.
            Assert.Equal(new DateTime(2024, 1, 1, 10, 15, 0), task.GetNextRunTime());
            // The next 00:00 on 1 January after the start is a year later, past the end at 11:07,
            // so no run is left and MaxValue comes back.
            Assert.Equal(DateTime.MaxValue, ended.GetNextRunTime());
        }
    }
}
