/*
 * Publishes WMI connection and query metrics to two Windows performance counter categories at
 * once: one shared across processes and one per process. A static instance is built on first use
 * of the type, and its constructor creates and initializes both counter sets from the same
 * definitions. Callers report opened and closed connections, executed queries and errors, or wrap
 * timed work in the IDisposable from a measure method, whose callback adds the measured amount to
 * both sets. Every method updates the aggregate and per-process sets together, so their values
 * move in step.
 */
using System;
using System.Diagnostics;
using ValteMex.Common.Diagnostics;
using ValteMex.Logging;

namespace ValteMex.Net.WMI
{
    public sealed class WmiPerfCounters
    {
        /// <summary>
        /// The per-process category; each process writes its own instance of it.
        /// </summary>
        private const string PerfCounterCategoryPerInstance =
            "ValteMex: WmiConnection Benchmarks";
        private const string PerfCounterCategoryAggregate =
            "ValteMex: WmiConnection Benchmarks Aggregate";

        /// <summary>
        /// These names are used as counter names in both categories.
        /// </summary>
        private const string WmiCreatedConnectionCount = "WmiCreatedConnectionCount";
        private const string WmiActiveConnectionCount = "WmiActiveConnectionCount";
        private const string WmiConnectionPerSecond = "WmiConnectionPerSecond";
        /// <summary>
        /// An AverageTimer32 shows the sum of timed amounts divided by its base counter, so each
        /// timing must add the amount here and 1 to the base; for example, timings of 30 and 50
        /// give 80 / 2 = 40.
        /// </summary>
        private const string WmiAvgConnectionAcquisitionTime = "WmiAvgConnectionAcquisitionTime";
        private const string WmiAvgConnectionAcquisitionTimeBase = "WmiAvgConnectionAcquisitionTimeBase";
        private const string WmiExecutedQueryCount = "WmiExecutedQueryCount";
        private const string WmiExecutedQueryPerSecond = "WmiExecutedQueryPerSecond";
        private const string WmiAvgQueryExecutionTime = "WmiAvgQueryExecutionTime";
        private const string WmiAvgQueryExecutionTimeBase = "WmiAvgQueryExecutionTimeBase";
        private const string WmiAuthenticationErrorsCount = "WmiAuthenticationErrorsCount";
        private const string WmiTotalErrorsCount = "WmiTotalErrorsCount";

        private readonly Log log = new Log();
        private PerformanceCountersMultiProcess aggregate;
        private PerformanceCounters counters;
        /// <summary>
        /// Created once when the type is first used; the constructor is still public, and any other
        /// instance builds its own counter objects.
        /// </summary>
        private static WmiPerfCounters _instance = new WmiPerfCounters();

        public static WmiPerfCounters Instance => _instance;

        public WmiPerfCounters()
        {
            SetupCounters();
        }

        /// <summary>
        /// Returns a new collection on each call, so the aggregate and per-process sets do not
        /// share one collection object.
        /// </summary>
        private CounterCreationDataCollection CreateCounterCollection()
        {
            // Each AverageTimer32 entry is directly followed by its AverageBase entry, which
            // Windows requires of a base counter in a creation collection.
            return new CounterCreationDataCollection
            {
                new CounterCreationData(WmiCreatedConnectionCount, string.Empty,
                    PerformanceCounterType.NumberOfItems64),
                new CounterCreationData(WmiActiveConnectionCount, string.Empty, PerformanceCounterType.NumberOfItems32),
                new CounterCreationData(WmiConnectionPerSecond, string.Empty,
                    PerformanceCounterType.RateOfCountsPerSecond32),
                new CounterCreationData(WmiAvgConnectionAcquisitionTime, string.Empty,
                    PerformanceCounterType.AverageTimer32),
                new CounterCreationData(WmiAvgConnectionAcquisitionTimeBase, string.Empty,
                    PerformanceCounterType.AverageBase),
                new CounterCreationData(WmiExecutedQueryCount, string.Empty, PerformanceCounterType.NumberOfItems32),
                new CounterCreationData(WmiExecutedQueryPerSecond, string.Empty,
                    PerformanceCounterType.RateOfCountsPerSecond32),
                new CounterCreationData(WmiAvgQueryExecutionTime, string.Empty, PerformanceCounterType.AverageTimer32),
                new CounterCreationData(WmiAvgQueryExecutionTimeBase, string.Empty,
                    PerformanceCounterType.AverageBase),
                new CounterCreationData(WmiAuthenticationErrorsCount, string.Empty,
                    PerformanceCounterType.NumberOfItems32),
                new CounterCreationData(WmiTotalErrorsCount, string.Empty, PerformanceCounterType.NumberOfItems32),
            };
        }

        /// <summary>
        /// Builds both sets with identical definitions and the same disabled state, so a caller can
        /// update them side by side without checking which is active.
        /// </summary>
        private void SetupCounters()
        {
            // One switch disables both categories together; without a readable setting they stay
            // enabled.
            var disabled = PerformanceCounters.IsDisabled("WMI", defaultValue: false);

            aggregate =
                new PerformanceCountersMultiProcess(PerfCounterCategoryAggregate,
                    CreateCounterCollection());
            aggregate.Disabled = disabled;
            aggregate.Initialize(TimeSpan.FromSeconds(1));

            // The instance name is the current process ID, for example "PID:4120", so concurrent
            // processes don't mix their counts.
            counters = new PerformanceCounters(PerfCounterCategoryPerInstance, CreateCounterCollection(),
                $"PID:{Process.GetCurrentProcess().Id}");
            counters.Disabled = disabled;
            counters.Initialize(TimeSpan.FromSeconds(1));
        }

        /// <summary>
        /// One opened connection raises three counters: currently active, created in total, and the
        /// per-second rate; only the active count is lowered again on close.
        /// </summary>
        public void IncrementActiveConnectionCount()
        {
            aggregate.Increment(WmiActiveConnectionCount);
            aggregate.Increment(WmiCreatedConnectionCount);
            aggregate.Increment(WmiConnectionPerSecond);

            counters.Increment(WmiActiveConnectionCount);
            counters.Increment(WmiCreatedConnectionCount);
            counters.Increment(WmiConnectionPerSecond);
        }

        public void DecrementActiveConnectionCount()
        {
            aggregate.Decrement(WmiActiveConnectionCount);
            counters.Decrement(WmiActiveConnectionCount);
        }

        /// <summary>
        /// The callback also calls IncrementActiveConnectionCount, so a connection timed here must
        /// not be counted again separately, or it is counted twice. The helper receives true only
        /// when both sets are disabled.
        /// </summary>
        public IDisposable MeasureConnectionAcquisitionTime()
        {
            return PerformanceCounters.CreateTimeMeasure(n =>
            {
                aggregate.IncrementBy(WmiAvgConnectionAcquisitionTime, n);
                aggregate.Increment(WmiAvgConnectionAcquisitionTimeBase);

                counters.IncrementBy(WmiAvgConnectionAcquisitionTime, n);
                counters.Increment(WmiAvgConnectionAcquisitionTimeBase);

                IncrementActiveConnectionCount();
            }, aggregate.Disabled && counters.Disabled);
        }

        public void IncrementExecutedQueryCount()
        {
            aggregate.Increment(WmiExecutedQueryCount);
            counters.Increment(WmiExecutedQueryCount);

            aggregate.Increment(WmiExecutedQueryPerSecond);
            counters.Increment(WmiExecutedQueryPerSecond);
        }

        /// <summary>
        /// Unlike the connection timer, this does not count the query itself;
        /// IncrementExecutedQueryCount does that.
        /// </summary>
        public IDisposable MeasureQueryExecutionTime()
        {
            return PerformanceCounters.CreateTimeMeasure(n =>
            {
                aggregate.IncrementBy(WmiAvgQueryExecutionTime, n);
                aggregate.Increment(WmiAvgQueryExecutionTimeBase);

                counters.IncrementBy(WmiAvgQueryExecutionTime, n);
                counters.Increment(WmiAvgQueryExecutionTimeBase);
            }, aggregate.Disabled && counters.Disabled);
        }

        /// <summary>
        /// Authentication errors also raise the total error count, so the total includes them.
        /// </summary>
        public void IncrementAuthenticationErrorCount()
        {
            aggregate.Increment(WmiAuthenticationErrorsCount);
            counters.Increment(WmiAuthenticationErrorsCount);
            IncrementTotalErrorCount();
        }

        public void IncrementTotalErrorCount()
        {
            aggregate.Increment(WmiTotalErrorsCount);
            counters.Increment(WmiTotalErrorsCount);
        }
    }
}
