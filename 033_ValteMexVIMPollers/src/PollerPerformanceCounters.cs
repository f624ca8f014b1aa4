/*
 * Records timing and call counts for the WMI Hyper-V poller in two Windows performance counter
 * sets: an aggregate category through PerformanceCountersMultiProcess, and a per-process category
 * whose instance is named after the current process ID. A single Instance, created when the type
 * is first used, builds both sets in its constructor, so every update goes through counters that
 * are already set up. Each call to IncreaseAvgWmiHyperVPollerDuration updates the same three
 * counters in both sets, and one disabled flag governs both.
 */
using System;
using System.Diagnostics;

using ValteMex.Common.Diagnostics;

namespace ValteMex.VIM.Pollers
{
    /// <summary>
    /// Manages poller performance counters.
	/// This class is not thread-safe.
    /// </summary>
    sealed class PollerPerformanceCounters
    {
        // single instance of poller performance counters
        public static PollerPerformanceCounters Instance
        {
            get { return instance; }
        }
        /// <summary>
        /// Initialized when the type is first used, and the constructor runs SetupCounters, so
        /// Instance has its counters ready before any caller can reach it.
        /// </summary>
        private static readonly PollerPerformanceCounters instance = new PollerPerformanceCounters();

        private const string PerfCounterCategoryPerInstance = "ValteMex: PollerVIM Benchmarks";
        private const string PerfCounterCategoryAggregate = "ValteMex: PollerVIM Benchmarks Aggregate";

        private PerformanceCountersMultiProcess Aggregate
        {
            get;
            set;
        }

        private PerformanceCounters Counters
        {
            get;
            set;
        }

        /// <summary>
        /// Duration and DurationBase form an AverageTimer32/AverageBase pair: the first sums
        /// elapsed ticks, the second counts samples, and the counter reports their ratio. Iterator
        /// is a plain running total of samples.
        /// </summary>
        private const string CounterAvgWmiHyperVPollerDuration = "AvgWmiHyperVPollerDuration";
        private const string CounterAvgWmiHyperVPollerDurationBase = "AvgWmiHyperVPollerDurationBase";
        private const string CounterAvgWmiHyperVPollerIterator = "AvgWmiHyperVPollerIterator";

        public PollerPerformanceCounters()
        {
            SetupCounters();
        }

        private CounterCreationDataCollection CreateCounterCollection()
        {
            var performanceCounters = new CounterCreationDataCollection()
            {
                new CounterCreationData(PollerPerformanceCounters.CounterAvgWmiHyperVPollerDuration, string.Empty, PerformanceCounterType.AverageTimer32),
                new CounterCreationData(PollerPerformanceCounters.CounterAvgWmiHyperVPollerDurationBase, string.Empty, PerformanceCounterType.AverageBase),
                new CounterCreationData(PollerPerformanceCounters.CounterAvgWmiHyperVPollerIterator, string.Empty, PerformanceCounterType.NumberOfItems64)
            };

            return performanceCounters;
        }

        private void SetupCounters()
        {
            // One setting decides Disabled for both sets, so they are switched on or off together.
            var thisDisabled = PerformanceCounters.IsDisabled("PollersVIM", false);

            this.Aggregate = new PerformanceCountersMultiProcess(PerfCounterCategoryAggregate, this.CreateCounterCollection())
            {
                Disabled = thisDisabled
            };
            this.Aggregate.Initialize(TimeSpan.FromSeconds(1));

            // The instance name is "PID:" plus the process ID, e.g. "PID:4242", which keeps each
            // process's counters apart inside the per-instance category.
            this.Counters = new PerformanceCounters(PerfCounterCategoryPerInstance, this.CreateCounterCollection(),
                string.Format("PID:{0}", Process.GetCurrentProcess().Id))
            {
                Disabled = thisDisabled
            };
            this.Counters.Initialize(TimeSpan.FromSeconds(1));
        }

        public void IncreaseAvgWmiHyperVPollerDuration(long elapsedTicks)
        {
            // Example: calls with 100 and 300 ticks leave 400 in the duration counter and 2 in its
            // base, which reads as an average of 200 ticks per poll. The base must be bumped once
            // per sample, or the average is skewed.
            Aggregate.IncrementBy(PollerPerformanceCounters.CounterAvgWmiHyperVPollerDuration, elapsedTicks);
            Aggregate.Increment(PollerPerformanceCounters.CounterAvgWmiHyperVPollerDurationBase);

            Counters.IncrementBy(PollerPerformanceCounters.CounterAvgWmiHyperVPollerDuration, elapsedTicks);
            Counters.Increment(PollerPerformanceCounters.CounterAvgWmiHyperVPollerDurationBase);

            Aggregate.Increment(PollerPerformanceCounters.CounterAvgWmiHyperVPollerIterator);
            Counters.Increment(PollerPerformanceCounters.CounterAvgWmiHyperVPollerIterator);
        }
    }
}
