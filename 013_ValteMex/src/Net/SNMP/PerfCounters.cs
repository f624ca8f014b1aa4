/*
 * Keeps SNMP benchmark counters in two Windows performance counter categories: one aggregate
 * across processes, and one per process whose instance is named from the process id, e.g.
 * "PID:4120". The constructor builds both sets. Every public method updates the same counter name
 * in both sets, so the two categories stay in step. Timeout and missing-OID counts also raise the
 * general error count. Query timing uses a disposable measure whose callback feeds the
 * average-timer counter and its base together.
 */
using System;
using System.Diagnostics;
using ValteMex.Common.Diagnostics;
using ValteMex.Logging;

namespace ValteMex.Net.SNMP
{
	public sealed class PerfCounters
	{
		#region Constants
		private const string PerfCounterCategoryPerInstance = "ValteMex: Snmp Benchmarks";
		private const string PerfCounterCategoryAggregate = "ValteMex: Snmp Benchmarks Aggregate";
		private const string SnmpQueryCount = "SnmpQueryCount";
		private const string SnmpQueryCountPerSecond = "SnmpQueryCountPerSecond";
		private const string SnmpRetriedCount = "SnmpRetriedCount";
		private const string SnmpErrorCount = "SnmpErrorCount";
		private const string SnmpErrorMissingOidCount = "SnmpErrorMissingOidCount";
		private const string SnmpTimeoutCount = "SnmpTimeoutCount";
		private const string SnmpAvgQueryExectuionTime = "SnmpAvgQueryExectuionTime";
		private const string SnmpAvgQueryExectuionTimeBase = "SnmpAvgQueryExectuionTimeBase";
		#endregion

		#region private members
		/// <summary>
		/// Built when the type is first used; the constructor is also public, and each instance
		/// sets up its own counters.
		/// </summary>
		private static PerfCounters _instance = new PerfCounters();
		private readonly Log log = new Log();
		private PerformanceCountersMultiProcess aggregate;
		private PerformanceCounters counters;
		#endregion

		#region Properties
		public static PerfCounters Instance => _instance;
		#endregion

		#region Constructors
		public PerfCounters()
		{
			SetupCounters();
		}
		#endregion

		#region class Implementation

		/// <summary>
		/// Returns a fresh collection of the eight counter definitions on each call, so each
		/// category gets its own copy. The AverageBase entry directly follows its AverageTimer32
		/// entry, which Windows needs in order to pair them.
		/// </summary>
		private CounterCreationDataCollection CreateCounterCollection()
		{
			CounterCreationDataCollection hubCounters = new CounterCreationDataCollection {
				new CounterCreationData(SnmpQueryCount, string.Empty, PerformanceCounterType.NumberOfItems64),
				new CounterCreationData(SnmpQueryCountPerSecond, string.Empty, PerformanceCounterType.RateOfCountsPerSecond32),
				new CounterCreationData(SnmpRetriedCount, string.Empty, PerformanceCounterType.NumberOfItems32),
				new CounterCreationData(SnmpErrorCount, string.Empty, PerformanceCounterType.NumberOfItems32),
				new CounterCreationData(SnmpErrorMissingOidCount, string.Empty, PerformanceCounterType.NumberOfItems32),
				new CounterCreationData(SnmpTimeoutCount, string.Empty, PerformanceCounterType.NumberOfItems32),
				new CounterCreationData(SnmpAvgQueryExectuionTime, string.Empty, PerformanceCounterType.AverageTimer32),
				new CounterCreationData(SnmpAvgQueryExectuionTimeBase, string.Empty, PerformanceCounterType.AverageBase)
			};

			return hubCounters;
		}

		private void SetupCounters()
		{
			// Both sets share one disabled flag, and both are initialized with a one-second
			// interval.
			var serviceExecution = PerformanceCounters.IsDisabled("SNMP", true);
			aggregate = new PerformanceCountersMultiProcess(PerfCounterCategoryAggregate, CreateCounterCollection());
			aggregate.Disabled = serviceExecution;
			aggregate.Initialize(TimeSpan.FromSeconds(1));

			counters = new PerformanceCounters(PerfCounterCategoryPerInstance, CreateCounterCollection(), string.Format("PID:{0}", Process.GetCurrentProcess().Id));
			counters.Disabled = serviceExecution;
			counters.Initialize(TimeSpan.FromSeconds(1));
		}


		#endregion

		#region public members

		public void IncrementQueryCount()
		{
			aggregate.Increment(SnmpQueryCount);
			counters.Increment(SnmpQueryCount);

			// The per-second counter is raised together with the total, so a rate can be derived
			// between samples.
			aggregate.Increment(SnmpQueryCountPerSecond);
			counters.Increment(SnmpQueryCountPerSecond);
		}

		public void IncrementErrorCount()
		{
			aggregate.Increment(SnmpErrorCount);
			counters.Increment(SnmpErrorCount);
		}

		public void IncrementRetriedCount()
		{
			aggregate.Increment(SnmpRetriedCount);
			counters.Increment(SnmpRetriedCount);
		}

		public void IncrementMissingOidCount()
		{
			aggregate.Increment(SnmpErrorMissingOidCount);
			counters.Increment(SnmpErrorMissingOidCount);
			IncrementErrorCount();
		}

		public void IncrementSnmpTimeoutCount()
		{
			aggregate.Increment(SnmpTimeoutCount);
			counters.Increment(SnmpTimeoutCount);
			IncrementErrorCount();
		}

		public IDisposable MessureAvgQueryExecutionTime()
		{
			// Each measurement adds the elapsed amount n to the timer and one to its base. The
			// shown average is the timer delta over the base delta, e.g. elapsed values of 30 and
			// 20 over two queries average 25. The second argument is true only when both sets are
			// disabled.
			return PerformanceCounters.CreateTimeMeasure((long n) => {
				aggregate.IncrementBy(SnmpAvgQueryExectuionTime, n);
				aggregate.Increment(SnmpAvgQueryExectuionTimeBase);
				counters.IncrementBy(SnmpAvgQueryExectuionTime, n);
				counters.Increment(SnmpAvgQueryExectuionTimeBase);
			}, counters.Disabled && aggregate.Disabled);
		}
		#endregion

	}
}
