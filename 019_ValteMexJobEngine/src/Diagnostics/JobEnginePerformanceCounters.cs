/*
 * Maintains the job engine's performance counters for this process. The constructor registers the
 * category with its definitions, then creates one counter instance named after the process id.
 * Each method changes one or two counters through the base class. Queued, running and monitored
 * jobs and worker processes are gauges that go up and down in pairs. The complete, lost and
 * dispatch-error counts only increase. The two agent-message counters are set to absolute values.
 */
using System;
using System.Diagnostics;

namespace ValteMex.JobEngine.Diagnostics
{
    internal class JobEnginePerformanceCounters : PerformanceCountersBase
    {
        /// <summary>
        /// Each member's ordinal is used as an index into counterDefs and counters, so this enum
        /// and the definition array must list counters in the same order. A new counter goes at the
        /// same position in both.
        /// </summary>
        enum PerfCountersIndex
        {
            JobsQueued,
            JobsRunning,
            JobsComplete,
            JobsLost,
            JobsDispatchError,
            JobsMonitored,
            WorkerProcesses,
            PendingIncomingAgentMessages,
            PendingAgentMessagesResponses,
        }

        private PerformanceCounter[] counters;

        /// <summary>
        /// All nine counters are NumberOfItems32 raw counts, listed in PerfCountersIndex order.
        /// </summary>
        private PerformanceCounterDef[] counterDefs = new[]
            {
                new PerformanceCounterDef("Jobs Queued", String.Empty, PerformanceCounterType.NumberOfItems32),
                new PerformanceCounterDef("Jobs Running", String.Empty, PerformanceCounterType.NumberOfItems32),
                new PerformanceCounterDef("Jobs Complete", String.Empty, PerformanceCounterType.NumberOfItems32),
                new PerformanceCounterDef("Jobs Lost", String.Empty, PerformanceCounterType.NumberOfItems32),
                new PerformanceCounterDef("Jobs Dispatch Error", String.Empty, PerformanceCounterType.NumberOfItems32),
                new PerformanceCounterDef("Jobs Monitored", String.Empty, PerformanceCounterType.NumberOfItems32),
                new PerformanceCounterDef("Worker Processes", String.Empty, PerformanceCounterType.NumberOfItems32),
                new PerformanceCounterDef("Pending Incoming Agent Messages", String.Empty, PerformanceCounterType.NumberOfItems32),
                new PerformanceCounterDef("Pending Agent Messages Responses", String.Empty, PerformanceCounterType.NumberOfItems32),
            };

        internal JobEnginePerformanceCounters()
        {
            // The category must be registered before instance counters can be created from it
            // below.
            PerformanceCounters.EnsurePerformanceCountersRegistered("Valtemex: Job Engine v2", counterDefs, true);
            // The instance name is "pid " plus the process id, for example "pid 4120", so several
            // engine processes on one machine report separately.
            counters = PerformanceCounters.CreateInstancePerformanceCounters("Valtemex: Job Engine v2",
                                                                             counterDefs,
                                                                             string.Concat("pid ", Process.GetCurrentProcess().Id));
        }

        internal void JobQueued()
        {
            Increment((int)PerfCountersIndex.JobsQueued);
        }

        /// <summary>
        /// Moves one job from queued to running; JobsQueued stays balanced only if every dispatch
        /// follows a JobQueued call.
        /// </summary>
        internal void JobDispatched()
        {
            Decrement((int)PerfCountersIndex.JobsQueued);
            Increment((int)PerfCountersIndex.JobsRunning);
        }

        /// <summary>
        /// JobsComplete keeps growing while JobsRunning drops by one for each finished job.
        /// </summary>
        internal void JobComplete()
        {
            Increment((int)PerfCountersIndex.JobsComplete);
            Decrement((int)PerfCountersIndex.JobsRunning);
        }

        /// <summary>
        /// Adds the whole count in one step, so JobLost(3) raises JobsLost by 3.
        /// </summary>
        internal void JobLost(int count)
        {
            IncrementBy((int)PerfCountersIndex.JobsLost, count);
        }

        internal void JobDispatchError()
        {
            Increment((int)PerfCountersIndex.JobsDispatchError);
        }

        internal void StartTrackingJob()
        {
            Increment((int)PerfCountersIndex.JobsMonitored);
        }

        internal void StopTrackingJob()
        {
            Decrement((int)PerfCountersIndex.JobsMonitored);
        }

        internal void AddWorkerProcess()
        {
            Increment((int)PerfCountersIndex.WorkerProcesses);
        }

        internal void RemoveWorkerProcess()
        {
            Decrement((int)PerfCountersIndex.WorkerProcesses);
        }

        /// <summary>
        /// Overwrites the counter with count instead of adjusting it, so the counter shows the last
        /// value reported.
        /// </summary>
        internal void SetPendingIncomingAgentMessages(int count)
        {
            SetValue((int)PerfCountersIndex.PendingIncomingAgentMessages, count);
        }

        internal void SetPendingAgentMessagesResponses(int count)
        {
            SetValue((int)PerfCountersIndex.PendingAgentMessagesResponses, count);
        }

        /// <summary>
        /// The base class's Increment, Decrement, IncrementBy and SetValue reach the counters
        /// through these two overrides.
        /// </summary>
        protected override PerformanceCounter[] Counters { get { return counters; } }
        protected override PerformanceCounterDef[] CounterDefs { get { return counterDefs; } }
    }
}
