/*
 * Publishes worker-process job statistics as Windows performance counters. The base class holds
 * the shared Increment, Decrement, IncrementBy and SetValue helpers. Each helper looks up a
 * counter by integer index and turns any failure into a logged warning, so counter problems never
 * reach the job code. The worker-process subclass registers a fixed category, creates one counter
 * instance per process, and exposes job life-cycle methods built from these helpers.
 * PerformanceCounterDef holds the name, help text and type used for registration and for warning
 * messages.
 */
using System;
using System.Diagnostics;

namespace ValteMex.JobEngine.Diagnostics
{
	#region Base Class
	/// <summary>
	/// Subclasses supply two parallel arrays, the counters and their definitions, which share the
	/// same index.
	/// </summary>
	abstract class PerformanceCountersBase
	{
		protected abstract PerformanceCounter[] Counters { get; }
		protected abstract PerformanceCounterDef[] CounterDefs { get; }

		private static readonly Logging.Log log = new Logging.Log();

		protected void Decrement(int counterIndex)
		{
			// Counters is read once into a local, and the array and each slot are null-checked. A
			// category that failed to register, or a single missing counter, turns an update into
			// a no-op.
			PerformanceCounter[] counters = Counters;
			try
			{
				if (null != counters)
				{
					PerformanceCounter counter = counters[counterIndex];
					if (null != counter)
					{
						counter.Decrement();
					}
				}
			}
			catch (Exception ex)
			{
				// Exceptions are swallowed after an optional warning that names the counter, so a
				// failing counter update never interrupts the caller.
				if (log.IsWarnEnabled)
					log.Warn(string.Format( "Error decrementing counter {0}", CounterDefs[counterIndex].Name), ex);
			}
		}

		protected void Increment(int counterIndex)
		{
			PerformanceCounter[] counters = Counters;
			try 
			{
				if (null != counters)
				{
					PerformanceCounter counter = counters[counterIndex];
					if (null != counter)
					{
						counter.Increment();
					}
				}
			}
			catch(Exception ex) 
			{
				if (log.IsWarnEnabled)
					log.Warn(String.Format( "Error incrementing counter {0}", CounterDefs[counterIndex].Name), ex);
			}
		}

		protected void IncrementBy(int counterIndex, int value)
		{
			PerformanceCounter[] counters = Counters;
			try 
			{
				if (null != counters)
				{
					PerformanceCounter counter = counters[counterIndex];
					if (null != counter)
					{
						// Adds value to the counter in one step; a negative value lowers it.
						counter.IncrementBy(value);
					}
				}
			}
			catch (Exception ex) 
			{
				if (log.IsWarnEnabled)
					log.Warn(String.Format( "Error incrementing counter {0}", CounterDefs[counterIndex].Name), ex);
			}
		}

		protected void SetValue(int counterIndex, int value)
		{
			PerformanceCounter[] counters = Counters;
			try 
			{
				if (null != counters)
				{
					PerformanceCounter counter = counters[counterIndex];
					if (null != counter)
					{
						// Overwrites the counter's raw value outright instead of adjusting it.
						counter.RawValue = value;
					}
				}
			}
			catch (Exception ex) 
			{
				if (log.IsWarnEnabled)
					log.Warn(String.Format( "Error setting counter {0}", CounterDefs[counterIndex].Name), ex);
			}
		}
	}
	#endregion

	#region WorkerProcess Perform Counters
	class WorkerProcessPerformanceCounters : PerformanceCountersBase
	{
		private static readonly Logging.Log log = new Logging.Log();

		/// <summary>
		/// Enum order must match the order of counterDefs, because each member is cast to int and
		/// used as an index into both arrays.
		/// </summary>
		enum PerfCountersIndex
		{
			JobsRunning,
			JobsSubmitted,
			JobsComplete,
			JobsQueued,
			JobsMonitored,
			JobsTimeout,
			JobsHung,
			ResultsStored,
		}

		private PerformanceCounter[] counters;

		private PerformanceCounterDef[] counterDefs = new[]
		 	{
				new PerformanceCounterDef("Jobs Running", String.Empty, PerformanceCounterType.NumberOfItems32),
				new PerformanceCounterDef("Jobs Submitted", String.Empty, PerformanceCounterType.NumberOfItems32),
				new PerformanceCounterDef("Jobs Complete", String.Empty, PerformanceCounterType.NumberOfItems32),
				new PerformanceCounterDef("Jobs Queued", String.Empty, PerformanceCounterType.NumberOfItems32),
				new PerformanceCounterDef("Jobs Monitored", String.Empty, PerformanceCounterType.NumberOfItems32),
				new PerformanceCounterDef("Jobs Timeout", String.Empty, PerformanceCounterType.NumberOfItems32),
				new PerformanceCounterDef("Jobs Hung", String.Empty, PerformanceCounterType.NumberOfItems32),
				new PerformanceCounterDef("Results stored", String.Empty, PerformanceCounterType.NumberOfItems32),
			};
		internal WorkerProcessPerformanceCounters()
		{
			// The category is registered before the instance counters are created from the same
			// definitions.
			PerformanceCounters.EnsurePerformanceCountersRegistered("Valtemex: Worker Process v2", counterDefs, true);
			// Instances are named per process, so process id 4120 writes to the instance "pid
			// 4120" and concurrent worker processes do not share values.
			counters = PerformanceCounters.CreateInstancePerformanceCounters("Valtemex: Worker Process v2",
																			 counterDefs,
																			 string.Concat("pid ", Process.GetCurrentProcess().Id));
		}

		/// <summary>
		/// Jobs Submitted is a running total, while Jobs Queued is a current count. For example,
		/// two calls here followed by one JobDispatched leave Submitted 2, Queued 1 and Running 1.
		/// </summary>
		internal void JobQueued()
		{
			Increment((int)PerfCountersIndex.JobsSubmitted);
			Increment((int)PerfCountersIndex.JobsQueued);
		}

		/// <summary>
		/// Moves one job from Queued to Running. The gauges stay balanced only if every dispatch
		/// follows a JobQueued call.
		/// </summary>
		internal void JobDispatched()
		{
			Decrement((int)PerfCountersIndex.JobsQueued);
			Increment((int)PerfCountersIndex.JobsRunning);
		}

		/// <summary>
		/// Moves one job from Running to Complete; Complete only ever grows.
		/// </summary>
		internal void JobComplete()
		{
			Increment((int)PerfCountersIndex.JobsComplete);
			Decrement((int)PerfCountersIndex.JobsRunning);
		}

		/// <summary>
		/// Timeout and Hung counts are only ever increased, never decreased, in this class.
		/// </summary>
		internal void JobTimeout()
		{
			Increment((int)PerfCountersIndex.JobsTimeout);
		}

		/// <summary>
		/// Must be paired with StopTrackingJob so that Jobs Monitored reflects the jobs currently
		/// being tracked; AddResult and RemoveResult pair the same way.
		/// </summary>
		internal void StartTrackingJob()
		{
			Increment((int)PerfCountersIndex.JobsMonitored);
		}

		internal void StopTrackingJob()
		{
			Decrement((int)PerfCountersIndex.JobsMonitored);
		}

		internal void JobHung()
		{
			Increment((int)PerfCountersIndex.JobsHung);
		}

		internal void AddResult()
		{
			Increment((int)PerfCountersIndex.ResultsStored);
		}

		internal void RemoveResult()
		{
			Decrement((int)PerfCountersIndex.ResultsStored);
		}

		protected override PerformanceCounter[] Counters { get { return counters; } }
		protected override PerformanceCounterDef[] CounterDefs { get { return counterDefs; } }
	}
	#endregion

	#region Helper classes
	/// <summary>
	/// Plain data holder. Every definition in this file uses an empty help string and the
	/// NumberOfItems32 type.
	/// </summary>
	internal sealed class PerformanceCounterDef
	{
		public string name = null;
		public string help = null;
		public PerformanceCounterType type = PerformanceCounterType.NumberOfItems32;

		public PerformanceCounterDef(string name, string help, PerformanceCounterType type)
		{
			this.name = name;
			this.help = help;
			this.type = type;
		}
		public string Name { get { return name; } }
		public string Help { get { return help; } }
		public PerformanceCounterType Type { get { return type; } }
	}
	#endregion
}
