/*
 * Publishes poll counts, error counts and average poll durations for WMI, SNMP and ICMP pollers as
 * Windows performance counters. Every update is written twice: once to a cross-process aggregate
 * category and once to a per-process instance named after the current process ID. Setup runs in
 * the constructor, so both counter sets exist before any increment. The duration methods return a
 * timing object whose callback adds the elapsed value, bumps the matching base counter and also
 * counts the poll.
 */
using System.Diagnostics;

using ValteMex.Logging;
using ValteMex.Common.Diagnostics;

namespace ValteMex.Orion.Pollers.Framework
{
    public sealed class PollerBasicPerfCounters
    {
        private readonly Log log = new Log();

        /// <summary>
        /// Built during type initialization, so the first access to Instance runs SetupCounters.
        /// The constructor is public, and each further instance sets up its own counter objects.
        /// </summary>
        private static PollerBasicPerfCounters _instance = _instance = new PollerBasicPerfCounters();

        public static PollerBasicPerfCounters Instance
        {
            get { return PollerBasicPerfCounters._instance; }
        }

        public PollerBasicPerfCounters()
        {
            SetupCounters();
        }

        /// <summary>
        /// The two category names keep the cross-process totals apart from the per-process
        /// instances; both get the same counter list.
        /// </summary>
        private const string PerfCounterCategoryPerInstance = "ValteMex: PollerBasic Benchmarks";
        private const string PerfCounterCategoryAggregate = "ValteMex: PollerBasic Benchmarks Aggregate";

        //Exact values are important(!) when writing new code change the values only but leave the names);
        private const string CounterWmiPollerCount = "WmiPollerCount";
        private const string CounterSnmpPollerCount = "SnmpPollerCount";
        private const string CounterIcmpPollerCount = "IcmpPollerCount";
        private const string CounterWmiPollerErrorCount = "WmiPollerErrorCount";
        private const string CounterSnmpPollerErrorCount = "SnmpPollerErrorCount";
        private const string CounterIcmpPollerErrorCount = "IcmpPollerErrorCount";
        private const string CounterAvgSnmpPollerDuration = "AvgSnmpPollerDuration";
        private const string CounterAvgSnmpPollerDurationBase = "AvgSnmpPollerDurationBase";
        private const string CounterAvgWmiPollerDuration = "AvgWmiPollerDuration";
        private const string CounterAvgWmiPollerDurationBase = "AvgWmiPollerDurationBase";
        private const string CounterAvgIcmpPollerDuration = "AvgIcmpPollerDuration";
        private const string CounterAvgIcmpPollerDurationBase = "AvgIcmpPollerDurationBase";

        private PerformanceCountersMultiProcess aggregate;
        private PerformanceCounters counters;

        /// <summary>
        /// Each AverageTimer32 entry is directly followed by its AverageBase, which Windows
        /// requires to pair a timer with its base, so reordering these entries breaks the averages.
        /// The counter shows the rise of the timer sum divided by the rise of the base: polls
        /// adding 300 and 500 while the base rises by 2 read as 400 before tick-to-time conversion.
        /// A new collection is built on each call, so each counter set gets its own.
        /// </summary>
        private CounterCreationDataCollection CreateCounterCollection()
        {
            return new CounterCreationDataCollection
                   {
                       new CounterCreationData(CounterWmiPollerCount, string.Empty, PerformanceCounterType.NumberOfItems64),
                       new CounterCreationData(CounterSnmpPollerCount, string.Empty, PerformanceCounterType.NumberOfItems64),
                       new CounterCreationData(CounterIcmpPollerCount, string.Empty, PerformanceCounterType.NumberOfItems64),
                       new CounterCreationData(CounterWmiPollerErrorCount, string.Empty, PerformanceCounterType.NumberOfItems32),
                       new CounterCreationData(CounterSnmpPollerErrorCount, string.Empty, PerformanceCounterType.NumberOfItems32),
                       new CounterCreationData(CounterIcmpPollerErrorCount, string.Empty, PerformanceCounterType.NumberOfItems32),
                       new CounterCreationData(CounterAvgSnmpPollerDuration, string.Empty, PerformanceCounterType.AverageTimer32),
                       new CounterCreationData(CounterAvgSnmpPollerDurationBase, string.Empty, PerformanceCounterType.AverageBase),
                       new CounterCreationData(CounterAvgWmiPollerDuration, string.Empty, PerformanceCounterType.AverageTimer32),
                       new CounterCreationData(CounterAvgWmiPollerDurationBase, string.Empty, PerformanceCounterType.AverageBase),
                       new CounterCreationData(CounterAvgIcmpPollerDuration, string.Empty, PerformanceCounterType.AverageTimer32),
                       new CounterCreationData(CounterAvgIcmpPollerDurationBase, string.Empty, PerformanceCounterType.AverageBase),
                   };
        }

        private void SetupCounters()
        {
            // One switch covers both sets, so both publish or both stay off unless Disabled is
            // changed later.
            bool disabled = PerformanceCounters.IsDisabled("PollersBasic", false);

            this.aggregate = new PerformanceCountersMultiProcess(PerfCounterCategoryAggregate, CreateCounterCollection());
            this.aggregate.Disabled = disabled;
            this.aggregate.Initialize(System.TimeSpan.FromSeconds(1));

            // The instance name carries the process ID, for example "PID:4120", so separate
            // processes show up as separate instances of the per-process category.
            this.counters = new PerformanceCounters(PerfCounterCategoryPerInstance, CreateCounterCollection(), string.Format("PID:{0}", Process.GetCurrentProcess().Id));
            this.counters.Disabled = disabled;
            this.counters.Initialize(System.TimeSpan.FromSeconds(1));
        }

        #region Count Increments

        /// <summary>
        /// Count increments go to both sets, keeping the aggregate and the per-process values in
        /// step.
        /// </summary>
        public void IncrementWmiPollerCount()
        {
            this.aggregate.Increment(CounterWmiPollerCount);
            this.counters.Increment(CounterWmiPollerCount);
        }

        public void IncrementSnmpPollerCount()
        {
            this.aggregate.Increment(CounterSnmpPollerCount);
            this.counters.Increment(CounterSnmpPollerCount);
        }

        public void IncrementIcmpPollerCount()
        {
            this.aggregate.Increment(CounterIcmpPollerCount);
            this.counters.Increment(CounterIcmpPollerCount);
        }

        #endregion

        #region Error Increments

        /// <summary>
        /// Error counters are 32-bit, unlike the 64-bit poll counts, and the duration measures
        /// never touch them, so failures are counted only through these explicit calls.
        /// </summary>
        public void IncrementWmiPollerErrorCount()
        {
            this.aggregate.Increment(CounterWmiPollerErrorCount);
            this.counters.Increment(CounterWmiPollerErrorCount);
        }

        public void IncrementSnmpPollerErrorCount()
        {
            this.aggregate.Increment(CounterSnmpPollerErrorCount);
            this.counters.Increment(CounterSnmpPollerErrorCount);
        }

        public void IncrementIcmpPollerErrorCount()
        {
            this.aggregate.Increment(CounterIcmpPollerErrorCount);
            this.counters.Increment(CounterIcmpPollerErrorCount);
        }
        #endregion

        #region Avg Duration Counters

        /// <summary>
        /// The callback adds the measured value n to the timer, one to the base, and then
        /// increments the SNMP poll count, so a caller that uses this measure and also calls
        /// IncrementSnmpPollerCount counts each poll twice.
        /// </summary>
        public PerformanceCounters.AvgTimeMeasure MeasureSnmpPollerDuration()
        {
            // The disabled flag is the AND of both sets and is read once, when the measure is
            // created, not when it completes.
            return PerformanceCounters.CreateTimeMeasure(
                 n =>
                 {
                     this.aggregate.IncrementBy(CounterAvgSnmpPollerDuration, n);
                     this.aggregate.Increment(CounterAvgSnmpPollerDurationBase);
                     this.counters.IncrementBy(CounterAvgSnmpPollerDuration, n);
                     this.counters.Increment(CounterAvgSnmpPollerDurationBase);
                     this.IncrementSnmpPollerCount();
                 },
                 aggregate.Disabled && counters.Disabled);
        }

        /// <summary>
        /// Same pattern for WMI: timer, base and poll count move together, so the WMI count
        /// includes every measured poll.
        /// </summary>
        public PerformanceCounters.AvgTimeMeasure MeasureWmiPollerDuration()
        {
            return PerformanceCounters.CreateTimeMeasure(
                 n =>
                 {
                     this.aggregate.IncrementBy(CounterAvgWmiPollerDuration, n);
                     this.aggregate.Increment(CounterAvgWmiPollerDurationBase);
                     this.counters.IncrementBy(CounterAvgWmiPollerDuration, n);
                     this.counters.Increment(CounterAvgWmiPollerDurationBase);
                     this.IncrementWmiPollerCount();
                 },
                 aggregate.Disabled && counters.Disabled);
        }

        /// <summary>
        /// Same pattern for ICMP; the poll count rises inside the callback, so each completed
        /// measure adds one ICMP poll.
        /// </summary>
        public PerformanceCounters.AvgTimeMeasure MeasureIcmpPollerDuration()
        {
            return PerformanceCounters.CreateTimeMeasure(
                 n =>
                 {
                     this.aggregate.IncrementBy(CounterAvgIcmpPollerDuration, n);
                     this.aggregate.Increment(CounterAvgIcmpPollerDurationBase);
                     this.counters.IncrementBy(CounterAvgIcmpPollerDuration, n);
                     this.counters.Increment(CounterAvgIcmpPollerDurationBase);
                     this.IncrementIcmpPollerCount();
                 },
                 aggregate.Disabled && counters.Disabled);
        }

        #endregion Avg Counters
    }
}
