/*
 * Publishes job scheduler activity as Windows performance counters in one fixed category. The
 * constructor registers the category and its six counter definitions, then creates the live
 * counters. The base class reaches both through the Counters and CounterDefs overrides. Each
 * internal method maps one engine event to a counter change. Jobs Running acts as a gauge: it goes
 * up in JobSubmitted and down in JobFinished, so it stays accurate only when each submission is
 * later matched by a finish.
 */
using System;
using System.Diagnostics;
using ValteMex.Logging;

namespace ValteMex.JobEngine.Diagnostics
{
    /// <summary>
    /// Performance counters for jobs.
    /// </summary>
    internal class JobSchedulerPerformanceCounters : PerformanceCountersBase
    {
        private const string CategoryName = "Valtemex: Job Scheduler v2";

        private static readonly Log log = new Log();
        /// <summary>
        /// Order matters here: each entry sits at the same position as its PerfCountersIndex
        /// member, and the counters are addressed by those positions.
        /// </summary>
        private readonly PerformanceCounterDef[] counterDefs = new[]
            {
                new PerformanceCounterDef("Jobs Running", String.Empty, PerformanceCounterType.NumberOfItems32),
                new PerformanceCounterDef("Jobs Submitted", String.Empty, PerformanceCounterType.NumberOfItems32),
                new PerformanceCounterDef("Jobs Finished", String.Empty, PerformanceCounterType.NumberOfItems32),
                new PerformanceCounterDef("Results Notified", String.Empty, PerformanceCounterType.NumberOfItems32),
                new PerformanceCounterDef("Results Notified Error", String.Empty, PerformanceCounterType.NumberOfItems32),
                new PerformanceCounterDef("Average Execution Delay", String.Empty, PerformanceCounterType.NumberOfItems32)
            };

        /// <summary>
        /// The members are cast to int and used as counter positions. Adding or reordering a member
        /// without changing counterDefs in the same way would update the wrong counter.
        /// </summary>
        private enum PerfCountersIndex
        {
            JobsRunning,
            JobsSubmitted,
            JobsFinished,
            ResultsNotified,
            ResultsNotifiedError,
            AverageExecutionDelay
        }

        private PerformanceCounter[] counters;

        /// <summary>
        /// Initializes a new instance of the JobSchedulerPerformanceCounters class
        /// </summary>
        internal JobSchedulerPerformanceCounters()
        {
            PerformanceCounters.EnsurePerformanceCountersRegistered(CategoryName, this.counterDefs);
            this.counters = PerformanceCounters.CreatePerformanceCounters(CategoryName, this.counterDefs);
        }

        /// <summary>
        /// A submitted job counts once in the running total and once in the running gauge.
        /// </summary>
        internal void JobSubmitted()
        {
            Increment((int)PerfCountersIndex.JobsSubmitted);
            Increment((int)PerfCountersIndex.JobsRunning);
        }

        /// <summary>
        /// Decrementing here offsets the increment in JobSubmitted. A finish with no matching
        /// submit would drive the gauge below its true value.
        /// </summary>
        internal void JobFinished()
        {
            Increment((int)PerfCountersIndex.JobsFinished);
            Decrement((int)PerfCountersIndex.JobsRunning);
        }

        /// <summary>
        /// Adds the whole batch size at once. For example, a call with 3 raises Results Notified by
        /// 3.
        /// </summary>
        internal void ResultNotifiedSuccess(int resultCount)
        {
            IncrementBy((int)PerfCountersIndex.ResultsNotified, resultCount);
        }

        internal void ResultNotifiedError(int resultCount)
        {
            IncrementBy((int)PerfCountersIndex.ResultsNotifiedError, resultCount);
        }

        /// <summary>
        /// Uses SetValue, so each call overwrites the previous reading rather than adding to it.
        /// The caller must pass an average it has already computed.
        /// </summary>
        internal void AverageExecutionDelay(int averageExecutionDelay)
        {
            SetValue((int)PerfCountersIndex.AverageExecutionDelay, averageExecutionDelay);
        }

        #region PerformanceCountersBase members
        protected override PerformanceCounter[] Counters
        {
            get => this.counters;
        }

        protected override PerformanceCounterDef[] CounterDefs
        {
            get => this.counterDefs;
        }
        #endregion
    }
}
