/*
 * Records timing for SNMP and WMI node, CPU, memory and volume pollers as Windows performance
 * counters. Every sample is written twice: once to a category combined across processes and once
 * to a per-process category. A single static instance is built when the type is first used, and
 * its constructor creates both counter sets from the same definitions with one shared disabled
 * flag. Each Increase method takes the elapsed ticks of one poll and updates three counters in
 * each set: the average timer, its base and a running count.
 */
using System;
using System.Diagnostics;
using ValteMex.Common.Diagnostics;
using ValteMex.Logging;

namespace ValteMex.Orion.Core.Pollers
{
	public sealed class PollerPerfCounters
	{
		/// <summary>
		/// Category for counters kept per process; each process writes under its own instance name,
		/// built in SetupCounters.
		/// </summary>
		private const string PerfCounterCategoryPerInstance = "ValteMex: PollerCore Benchmarks";
		/// <summary>
		/// Category whose values are combined across processes through
		/// PerformanceCountersMultiProcess.
		/// </summary>
		private const string PerfCounterCategoryAggregate = "ValteMex: PollerCore Benchmarks Aggregate";

		#region Counter names

		// sub-counter names (general)
		private const string CounterAvgSnmpNodePollerDuration = "AvgSnmpNodePollerDuration";
		/// <summary>
		/// Each AverageTimer32 counter has a matching AverageBase counter. The displayed average is
		/// the growth of the timer divided by the growth of the base, so the two must always be
		/// updated together.
		/// </summary>
		private const string CounterAvgSnmpNodePollerDurationBase = "AvgSnmpNodePollerDurationBase";
		/// <summary>
		/// Counts polls only; it rises alongside the base but takes no part in the average.
		/// </summary>
		private const string CounterAvgSnmpNodePollerIterator = "AvgSnmpNodePollerIterator";

		private const string CounterAvgWmiNodePollerDuration = "AvgWmiNodePollerDuration";
		private const string CounterAvgWmiNodePollerDurationBase = "AvgWmiNodePollerDurationBase";
		private const string CounterAvgWmiNodePollerIterator = "AvgWmiNodePollerIterator";

		// CPU stats
		private const string CounterAvgSnmpCpuPollerDuration = "AvgSnmpCpuPollerDuration";
		private const string CounterAvgSnmpCpuPollerDurationBase = "AvgSnmpCpuPollerDurationBase";
		private const string CounterAvgSnmpCpuPollerIterator = "AvgSnmpCpuPollerIterator";

		private const string CounterAvgWmiCpuPollerDuration = "AvgWmiCpuPollerDuration";
		private const string CounterAvgWmiCpuPollerDurationBase = "AvgWmiCpuPollerDurationBase";
		private const string CounterAvgWmiCpuPollerIterator = "AvgWmiCpuPollerIterator";

		// memory stats
		private const string CounterAvgSnmpMemoryPollerDuration = "AvgSnmpMemoryPollerDuration";
		private const string CounterAvgSnmpMemoryPollerDurationBase = "AvgSnmpMemoryPollerDurationBase";
		private const string CounterAvgSnmpMemoryPollerIterator = "AvgSnmpMemoryPollerIterator";

		private const string CounterAvgWmiMemoryPollerDuration = "AvgWmiMemoryPollerDuration";
		private const string CounterAvgWmiMemoryPollerDurationBase = "AvgWmiMemoryPollerDurationBase";
		private const string CounterAvgWmiMemoryPollerIterator = "AvgWmiMemoryPollerIterator";

		// volume stats
		private const string CounterAvgSnmpVolumePollerDuration = "AvgSnmpVolumePollerDuration";
		private const string CounterAvgSnmpVolumePollerDurationBase = "AvgSnmpVolumePollerDurationBase";
		private const string CounterAvgSnmpVolumePollerIterator = "AvgSnmpVolumePollerIterator";

		private const string CounterAvgWmiVolumePollerDuration = "AvgWmiVolumePollerDuration";
		private const string CounterAvgWmiVolumePollerDurationBase = "AvgWmiVolumePollerDurationBase";
		private const string CounterAvgWmiVolumePollerIterator = "AvgWmiVolumePollerIterator";

		#endregion

		/// <summary>
		/// Cross-process counter set, written together with counters on every Increase call.
		/// </summary>
		private PerformanceCountersMultiProcess aggregate { get; set; }
		/// <summary>
		/// Per-process counter set, whose instance name is PID followed by the current process id.
		/// </summary>
		private PerformanceCounters counters { get; set; }

		/// <summary>
		/// Created during type initialization, so counter setup runs before Instance is first read.
		/// The public constructor can still create further objects that set up the same two
		/// categories again.
		/// </summary>
		private static PollerPerfCounters _instance = new PollerPerfCounters();

		public static PollerPerfCounters Instance
		{
			get { return _instance; }
		}

		private readonly Log log = new Log();

		public PollerPerfCounters()
		{
			SetupCounters();
		}

		/// <summary>
		/// Builds a new definition list on each call, one per category. Each AverageBase entry
		/// directly follows its AverageTimer32 entry, because Windows pairs a base counter with the
		/// counter just above it.
		/// </summary>
		private CounterCreationDataCollection CreateCounterCollection()
		{
			return new CounterCreationDataCollection
			{
				// poller wrapper stats
                new CounterCreationData(CounterAvgSnmpNodePollerDuration, string.Empty, PerformanceCounterType.AverageTimer32),
                new CounterCreationData(CounterAvgSnmpNodePollerDurationBase, string.Empty, PerformanceCounterType.AverageBase),
                new CounterCreationData(CounterAvgSnmpNodePollerIterator, string.Empty, PerformanceCounterType.NumberOfItems64),
                new CounterCreationData(CounterAvgWmiNodePollerDuration, string.Empty, PerformanceCounterType.AverageTimer32),
                new CounterCreationData(CounterAvgWmiNodePollerDurationBase, string.Empty, PerformanceCounterType.AverageBase),
                new CounterCreationData(CounterAvgWmiNodePollerIterator, string.Empty, PerformanceCounterType.NumberOfItems64),

				// CPU stats
                new CounterCreationData(CounterAvgSnmpCpuPollerDuration, string.Empty, PerformanceCounterType.AverageTimer32),
                new CounterCreationData(CounterAvgSnmpCpuPollerDurationBase, string.Empty, PerformanceCounterType.AverageBase),
                new CounterCreationData(CounterAvgSnmpCpuPollerIterator, string.Empty, PerformanceCounterType.NumberOfItems64),

                new CounterCreationData(CounterAvgWmiCpuPollerDuration, string.Empty, PerformanceCounterType.AverageTimer32),
                new CounterCreationData(CounterAvgWmiCpuPollerDurationBase, string.Empty, PerformanceCounterType.AverageBase),
                new CounterCreationData(CounterAvgWmiCpuPollerIterator, string.Empty, PerformanceCounterType.NumberOfItems64),

				// memory stats
                new CounterCreationData(CounterAvgSnmpMemoryPollerDuration, string.Empty, PerformanceCounterType.AverageTimer32),
                new CounterCreationData(CounterAvgSnmpMemoryPollerDurationBase, string.Empty, PerformanceCounterType.AverageBase),
                new CounterCreationData(CounterAvgSnmpMemoryPollerIterator, string.Empty, PerformanceCounterType.NumberOfItems64),
                
				new CounterCreationData(CounterAvgWmiMemoryPollerDuration, string.Empty, PerformanceCounterType.AverageTimer32),
                new CounterCreationData(CounterAvgWmiMemoryPollerDurationBase, string.Empty, PerformanceCounterType.AverageBase),
                new CounterCreationData(CounterAvgWmiMemoryPollerIterator, string.Empty, PerformanceCounterType.NumberOfItems64),

				// volume stats
                new CounterCreationData(CounterAvgSnmpVolumePollerDuration, string.Empty, PerformanceCounterType.AverageTimer32),
                new CounterCreationData(CounterAvgSnmpVolumePollerDurationBase, string.Empty, PerformanceCounterType.AverageBase),
                new CounterCreationData(CounterAvgSnmpVolumePollerIterator, string.Empty, PerformanceCounterType.NumberOfItems64),
                
				new CounterCreationData(CounterAvgWmiVolumePollerDuration, string.Empty, PerformanceCounterType.AverageTimer32),
                new CounterCreationData(CounterAvgWmiVolumePollerDurationBase, string.Empty, PerformanceCounterType.AverageBase),
				new CounterCreationData(CounterAvgWmiVolumePollerIterator, string.Empty, PerformanceCounterType.NumberOfItems64)
			};
		}

		private void SetupCounters()
		{
            // Read once, so both sets receive the same Disabled value.
            var disabled = PerformanceCounters.IsDisabled("PollersCore", false);

			aggregate = new PerformanceCountersMultiProcess(PerfCounterCategoryAggregate, CreateCounterCollection());
            // Disabled is assigned before Initialize, so the flag is already in place when each
            // set initializes.
            aggregate.Disabled = disabled;
			// Both sets are initialized with the same one-second TimeSpan.
			aggregate.Initialize(TimeSpan.FromSeconds(1));

			// The instance name carries the process id, for example PID:4120, so each process gets
			// its own instance in the per-process category.
			counters = new PerformanceCounters(PerfCounterCategoryPerInstance, CreateCounterCollection(), string.Format("PID:{0}", Process.GetCurrentProcess().Id));
            counters.Disabled = disabled;
			counters.Initialize(TimeSpan.FromSeconds(1));
		}

		/// <summary>
		/// Worked example: two SNMP node polls of 3000 and 5000 ticks add 8000 to the timer and 2
		/// to the base. The shown average is then 4000 ticks per poll, divided by the timer
		/// frequency to give time, and the iterator rises by 2.
		/// </summary>
		public void IncreaseAvgSnmpNodePollerDuration(long elapsedTicks)
		{
			// Timer and base are incremented as a pair in each set; updating one without the other
			// would shift the average.
			aggregate.IncrementBy(CounterAvgSnmpNodePollerDuration, elapsedTicks);
			aggregate.Increment(CounterAvgSnmpNodePollerDurationBase);

			counters.IncrementBy(CounterAvgSnmpNodePollerDuration, elapsedTicks);
			counters.Increment(CounterAvgSnmpNodePollerDurationBase);

			// The iterator counts are bumped once per call in both sets, after the averages.
			aggregate.Increment(CounterAvgSnmpNodePollerIterator);
			counters.Increment(CounterAvgSnmpNodePollerIterator);
		}

		/// <summary>
		/// Same three-counter update as the SNMP node method, applied to the WMI node counters in
		/// both sets.
		/// </summary>
		public void IncreaseAvgWmiNodePollerDuration(long elapsedTicks)
		{
			aggregate.IncrementBy(CounterAvgWmiNodePollerDuration, elapsedTicks);
			aggregate.Increment(CounterAvgWmiNodePollerDurationBase);

			counters.IncrementBy(CounterAvgWmiNodePollerDuration, elapsedTicks);
			counters.Increment(CounterAvgWmiNodePollerDurationBase);

			aggregate.Increment(CounterAvgWmiNodePollerIterator);
			counters.Increment(CounterAvgWmiNodePollerIterator);
		}

		/// <summary>
		/// Records one SNMP CPU poll: adds elapsedTicks to the CPU timer and one each to its base
		/// and iterator, in both sets.
		/// </summary>
		public void IncreaseAvgSnmpCpuPollerDuration(long elapsedTicks)
		{
			aggregate.IncrementBy(CounterAvgSnmpCpuPollerDuration, elapsedTicks);
			aggregate.Increment(CounterAvgSnmpCpuPollerDurationBase);

			counters.IncrementBy(CounterAvgSnmpCpuPollerDuration, elapsedTicks);
			counters.Increment(CounterAvgSnmpCpuPollerDurationBase);

			aggregate.Increment(CounterAvgSnmpCpuPollerIterator);
			counters.Increment(CounterAvgSnmpCpuPollerIterator);
		}

		/// <summary>
		/// Records one WMI CPU poll in both sets; the timer grows by elapsedTicks, and the base and
		/// iterator grow by one.
		/// </summary>
		public void IncreaseAvgWmiCpuPollerDuration(long elapsedTicks)
		{
			aggregate.IncrementBy(CounterAvgWmiCpuPollerDuration, elapsedTicks);
			aggregate.Increment(CounterAvgWmiCpuPollerDurationBase);

			counters.IncrementBy(CounterAvgWmiCpuPollerDuration, elapsedTicks);
			counters.Increment(CounterAvgWmiCpuPollerDurationBase);

			aggregate.Increment(CounterAvgWmiCpuPollerIterator);
			counters.Increment(CounterAvgWmiCpuPollerIterator);
		}

		/// <summary>
		/// Records one SNMP memory poll; the base and the timer are updated together so the memory
		/// average stays consistent.
		/// </summary>
		public void IncreaseAvgSnmpMemoryPollerDuration(long elapsedTicks)
		{
			aggregate.IncrementBy(CounterAvgSnmpMemoryPollerDuration, elapsedTicks);
			aggregate.Increment(CounterAvgSnmpMemoryPollerDurationBase);

			counters.IncrementBy(CounterAvgSnmpMemoryPollerDuration, elapsedTicks);
			counters.Increment(CounterAvgSnmpMemoryPollerDurationBase);

			aggregate.Increment(CounterAvgSnmpMemoryPollerIterator);
			counters.Increment(CounterAvgSnmpMemoryPollerIterator);
		}

		/// <summary>
		/// Records one WMI memory poll with the same pairing of timer, base and iterator in both
		/// sets.
		/// </summary>
		public void IncreaseAvgWmiMemoryPollerDuration(long elapsedTicks)
		{
			aggregate.IncrementBy(CounterAvgWmiMemoryPollerDuration, elapsedTicks);
			aggregate.Increment(CounterAvgWmiMemoryPollerDurationBase);

			counters.IncrementBy(CounterAvgWmiMemoryPollerDuration, elapsedTicks);
			counters.Increment(CounterAvgWmiMemoryPollerDurationBase);

			aggregate.Increment(CounterAvgWmiMemoryPollerIterator);
			counters.Increment(CounterAvgWmiMemoryPollerIterator);
		}

		/// <summary>
		/// Records one SNMP volume poll; for example, a call with 2000 ticks adds 2000 to the timer
		/// and one to both the base and the iterator.
		/// </summary>
		public void IncreaseAvgSnmpVolumePollerDuration(long elapsedTicks)
		{
			aggregate.IncrementBy(CounterAvgSnmpVolumePollerDuration, elapsedTicks);
			aggregate.Increment(CounterAvgSnmpVolumePollerDurationBase);

			counters.IncrementBy(CounterAvgSnmpVolumePollerDuration, elapsedTicks);
			counters.Increment(CounterAvgSnmpVolumePollerDurationBase);

			aggregate.Increment(CounterAvgSnmpVolumePollerIterator);
			counters.Increment(CounterAvgSnmpVolumePollerIterator);
		}

		/// <summary>
		/// Records one WMI volume poll, following the same update order as the other methods.
		/// </summary>
		public void IncreaseAvgWmiVolumePollerDuration(long elapsedTicks)
		{
			aggregate.IncrementBy(CounterAvgWmiVolumePollerDuration, elapsedTicks);
			aggregate.Increment(CounterAvgWmiVolumePollerDurationBase);

			counters.IncrementBy(CounterAvgWmiVolumePollerDuration, elapsedTicks);
			counters.Increment(CounterAvgWmiVolumePollerDurationBase);

			aggregate.Increment(CounterAvgWmiVolumePollerIterator);
			counters.Increment(CounterAvgWmiVolumePollerIterator);
		}
	}
}
