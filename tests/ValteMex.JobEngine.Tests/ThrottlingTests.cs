/*
 * Checks ThrottleScaleFactorCalculator and ThrottleGroupCache: how the summed start rates of the
 * jobs in each throttle group are turned into scaling factors against the configured limits, and
 * how the cache maps a raw total weight to the scheduler's job starts per second. Calculate loads
 * jobs into an in-memory DAL and captures the data passed to the CalculationComplete event that
 * CalculateScalingFactors raises.
 */
using System;
using System.Collections.Generic;
using ValteMex.JobEngine.Throttling;
using Xunit;

namespace ValteMex.JobEngine.Tests
{
    public class ThrottlingTests
    {
        private static ThrottleData Calculate(params ScheduledJob[] jobs)
        {
            var dal = new InMemoryScheduledJobDal();
            foreach (var job in jobs)
                dal.Jobs.Add(new ScheduledJobInfo(Guid.NewGuid(), job, DateTime.UtcNow, DateTime.UtcNow, 0));

            // The handler is the only writer, so this stays null unless the event is raised during
            // CalculateScalingFactors.
            ThrottleData data = null;
            var calculator = new ThrottleScaleFactorCalculator(dal, new ThrottleGroupCache(), new UnitWeightProvider(), ThrottleSettings.GetSection());
            calculator.CalculationComplete += (sender, e) => data = e.Data;
            calculator.CalculateScalingFactors();
            return data;
        }

        private static ScheduledJob Job(string throttleGroup, TimeSpan frequency)
        {
            return new ScheduledJob(new JobDescription { TypeName = "T, A", ThrottleGroup = throttleGroup }, frequency, "net.tcp://127.0.0.1:1/x", null);
        }

        [Fact]
        public void ThrottleGroupsAreStretchedOnlyWhenTheJobsExceedTheHighestRate()
        {
            // Two jobs each starting 100 times a second fit the default 100 starts a second twice.
            ThrottleData overloaded = Calculate(Job("polling", TimeSpan.FromMilliseconds(10)), Job("polling", TimeSpan.FromMilliseconds(10)), Job(null, TimeSpan.FromHours(1)));
            // Worked: a 10 ms frequency is 100 starts a second, so two such jobs make 200; the
            // hourly job adds about 0.0003, lost at 3-digit precision. 200 over 100 gives polling
            // a factor of 2, which brings the total weight down to 100.
            Assert.Equal(200.0, overloaded.TotalJobWeightRaw, 3);
            Assert.Equal(2.0, overloaded.ScalingFactors["polling"], 3);
            Assert.Equal(100.0, overloaded.TotalJobWeight, 1);

            // One start a second plus a job with zero frequency give a raw weight of 1, so the
            // zero-frequency job adds nothing and polling keeps a factor of 1.
            ThrottleData fitting = Calculate(Job("polling", TimeSpan.FromSeconds(1)), Job(null, TimeSpan.Zero));
            Assert.Equal(1.0, fitting.ScalingFactors["polling"]);
            Assert.Equal(1.0, fitting.TotalJobWeightRaw, 3);
        }

        [Fact]
        public void JobStartRateFollowsTheRawWeightWithinItsLimits()
        {
            var cache = new ThrottleGroupCache();
            // With no raw weight set the rate is 10; a weight of 50 yields 60, and 1000 is capped
            // at 100.
            Assert.Equal(10, cache.GetSchedulingJobsPerSecond());

            cache.SetTotalJobWeightRaw(50.0);
            Assert.Equal(60, cache.GetSchedulingJobsPerSecond());

            cache.SetTotalJobWeightRaw(1000.0);
            Assert.Equal(100, cache.GetSchedulingJobsPerSecond());

            cache.SetScalingFactors(new Dictionary<string, double> { { "polling", 3.0 }, { "slow", 0.5 } });
            // A stored 0.5 reads back as 1 and an unknown group gets 1, so in these cases no group
            // is scheduled faster than normal.
            Assert.Equal(3.0, cache.GetScalingFactor("polling"));
            Assert.Equal(1.0, cache.GetScalingFactor("slow"));
            Assert.Equal(1.0, cache.GetScalingFactor("unknown"));
        }
    }
}
