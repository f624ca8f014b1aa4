using System;
using System.Diagnostics;
using System.Threading;
using System.Linq;
using System.Collections.Generic;
using Microsoft.Win32;
using ValteMex.Logging;

namespace ValteMex.Common.Diagnostics
{
    /// <summary>
    /// Access to the performance counter inside the process, generators should use this class exposing which counters are supported, and exposing the counters values
    /// process i.e. each process has its own set of counter values and all of them together form logical counter (e.g. number of orion jobs being processed)
    /// 
    /// using(PerformanceCounters counters = new PerformanceCounters())
    /// {
    ///     counters.AddCounter("counterA");
    ///     counters.AddCounter("counterB");
    /// 
    ///     Allow 30 second for counter initialization, since we use command line perf. counter binnery, details are here: http://support.microsoft.com/?scid=kb%3Ben-us%3B964926&x=11&y=16
    /// 
    ///     counters.Initialize(TimeSpan.FromSeconds(30));
    ///     
    ///     counters.Increment("counterA");
    ///     counters.Decrement("counterB");
    /// }
    /// 
    /// We are using independent locking, and don't rely on ReaderWriterLockSlim because presumably we are going to replace
    /// this library by .Net framework 3.5 counters (that use Unmanaged structure) performing operations on Win32 anyway
    /// </summary>
    public class PerformanceCounters : IDisposable
    {
        /// <summary>
        /// Measures average time duration. Calculates in how much time operation completes on average
        /// </summary>
        public sealed class AvgTimeMeasure : IDisposable
        {
            private readonly Action<long> invokeOnDispose;
            private Stopwatch watch;

            /// <summary>
            /// When disabled is true no stopwatch is started, and both Stop and Dispose do nothing.
            /// </summary>
            public AvgTimeMeasure(Action<long> invokeOnDispose, bool disabled)
            {
                if (invokeOnDispose == null)
                {
                    throw new ArgumentNullException("invokeOnDispose");
                }

                this.invokeOnDispose = invokeOnDispose;
                if (!disabled)
                {
                    watch = Stopwatch.StartNew();
                }
            }

            /// <summary>
            /// Can be called more than once; later calls return the same elapsed count. The result
            /// is in Stopwatch ticks, not TimeSpan ticks.
            /// </summary>
            public long Stop()
            {
                if (watch == null)
                {
                    return 0;
                }

                if (watch.IsRunning)
                {
                    watch.Stop();
                }

                return watch.ElapsedTicks;
            }


            public void Dispose()
            {
                if (watch == null)
                {
                    return;
                }

                // Reports the elapsed ticks to the callback exactly once. Clearing the watch
                // afterwards stops a second Dispose from reporting again.
                var elapsedTicks = Stop();
                invokeOnDispose(elapsedTicks);
                watch = null;
            }
        }

        public PerformanceCounters(string categoryName, CounterCreationDataCollection counters)
            : this(categoryName, counters, string.Empty)
        {
        }

        public PerformanceCounters(string categoryName, CounterCreationDataCollection definitions, string instanceName)
            : this(categoryName, definitions, instanceName, PerformanceCounterInstanceLifetime.Process)
        {
        }

        private static readonly Log log = new Log();

        private readonly CounterCreationDataCollection definitions;
        private readonly string categoryName;
        private readonly string instanceName;
        private readonly PerformanceCounterInstanceLifetime lifeTime;
        private bool initialized;
        private bool disposed;
        private Dictionary<string, PerformanceCounter> counters = new Dictionary<string, PerformanceCounter>();

        public PerformanceCounters(string categoryName, CounterCreationDataCollection definitions, string instanceName, PerformanceCounterInstanceLifetime lifeTime)
        {
            if (string.IsNullOrEmpty(categoryName))
            {
                throw new ArgumentNullException("categoryName");
            }
            if (definitions == null)
            {
                throw new ArgumentNullException("definitions");
            }

            this.categoryName = categoryName;
            this.instanceName = instanceName;
            this.definitions = definitions;
            this.lifeTime = lifeTime;
        }

        public string CategoryName
        {
            get { return categoryName; }
        }

        public string InstanceName
        {
            get { return instanceName; }
        }

        public bool Disabled { get; set; }

        ///<summary>
        /// Initializes new performance counters Task is started because perf counters library (command line based) could be 
        /// busy and may be require about 30 second to initialize counters, so we never want to break whole Orion because on some
        /// non-critical part(library) is unavailable
        ///</summary>
        ///<param name="waitTimeout"></param>
        ///<returns>true - if initialized</returns>
        public bool Initialize(TimeSpan waitTimeout)
        {
            return Initialize((int)waitTimeout.TotalMilliseconds);
        }

        ///<summary>
        /// Initializes new performance counters Task is started because perf counters library (command line based) could be 
        /// busy and may be require about 30 second to initialize counters, so we never want to break whole Orion because on some
        /// non-critical part(library) is unavailable
        ///</summary>
        ///<param name="waitTimeout"></param>
        ///<returns>true - if initialized</returns>
        public bool Initialize(int waitTimeout)
        {
            // A registry setting under the empty value name, when present and parseable, overrides
            // whatever Disabled was set to before.
            var monitoringIsDisabled = IsDisabled(string.Empty);
            if (monitoringIsDisabled != null)
            {
                Disabled = monitoringIsDisabled.Value;
            }

            // A disabled or already initialized instance returns false here, so false does not
            // always mean that setup failed.
            if (initialized || Disabled)
            {
                return false;
            }

            var doneEvent = new ManualResetEvent(false);
            // Setup runs on a pool thread and is waited for only up to the timeout. When the
            // timeout passes, this returns false while setup may still finish later and make the
            // counters live.
            ThreadPool.QueueUserWorkItem(new WaitCallback(InitializeCounters), doneEvent);
            doneEvent.WaitOne(waitTimeout);

            return initialized;
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            // Clearing initialized makes every later counter call a no-op through Inactive, so
            // nothing uses the closed counters.
            initialized = false;
            disposed = true;

            foreach (var counter in counters.Values)
            {
                counter.Close();
            }

            counters.Clear();
        }

        #endregion

        /// <summary>
        /// Returns false only when the check or the delete throws. A category that does not exist
        /// counts as success.
        /// </summary>
        public static bool Delete(string categoryName)
        {
            try
            {
                if (PerformanceCounterCategory.Exists(categoryName))
                {
                    PerformanceCounterCategory.Delete(categoryName);
                }

                return true;
            }
            catch (Exception e)
            {
                log.Error(string.Format("Can't delete category {0}", categoryName), e);
            }

            return false;
        }
        
        /// <summary>
        /// Decrements counter.
        /// </summary>
        /// <param name="counterName"></param>
        public void Decrement(string counterName)
        {
            if (Inactive)
            {
                return;
            }

            try
            {
                counters[counterName].Decrement();
            }
            catch (Exception ex)
            {
                HandleError(counterName, ex);
            }
        }

        /// <summary>
        /// Increments counter.
        /// </summary>
        /// <param name="counterName"></param>
        public void Increment(string counterName)
        {
            if (Inactive)
            {
                return;
            }

            try
            {
                counters[counterName].Increment();
            }
            catch (Exception ex)
            {
                HandleError(counterName, ex);
            }
        }

        public void IncrementBy(string counterName, long value)
        {
            if (Inactive)
            {
                return;
            }

            try
            {
                counters[counterName].IncrementBy(value);
            }
            catch (Exception ex)
            {
                HandleError(counterName, ex);
            }
        }

        public void SetValue(string counterName, long value)
        {
            if (Inactive)
            {
                return;
            }

            try
            {
                counters[counterName].RawValue = value;
            }
            catch (Exception ex)
            {
                HandleError(counterName, ex);
            }
        }

        public long GetValue(string counterName)
        {
            if (Inactive)
            {
                return -1;
            }

            // Unlike the setters, a missing counter name throws KeyNotFoundException here instead
            // of being logged.
            return counters[counterName].RawValue;
        }

        /// <summary>
        /// Returns a timer for counters measuring average time-intervals.
        /// </summary>
        /// <returns></returns>
        public AvgTimeMeasure CreateTimeMeasure(string timerCounterName, string baseCounterName)
        {
            // The callback adds the elapsed ticks to the timer counter and adds one to the base
            // counter. This is the pairing that an average-timer counter and its base counter
            // expect.
            return CreateTimeMeasure(n =>
            {
                IncrementBy(timerCounterName, n);
                Increment(baseCounterName);
            }, Disabled);
        }

        /// <summary>
        /// Static method for creating average time measuring performance counter.
        /// </summary>
        /// <param name="invokeOnDispose">Delegate to be invoked when performance counter value is obtained.</param>
        /// <param name="disabled">If true invoke operation will not be performed.</param>
        /// <returns></returns>
        public static AvgTimeMeasure CreateTimeMeasure(Action<long> invokeOnDispose, bool disabled)
        {
            return new AvgTimeMeasure(invokeOnDispose, disabled);
        }

        /// <summary>
        /// Returns null when the key or value is missing or unreadable, or when the text is not
        /// "true" or "false" in any case. Callers then keep their own default.
        /// </summary>
        public static bool? IsDisabled(string tag)
        {
            const string registryKey = "Software\\ValteMex\\Orion\\PerformanceCounters\\";

            using(var key = Registry.LocalMachine.OpenSubKey(registryKey))
            {
                if (key != null)
                {
                    try
                    {
                        //e.g. Task, "", null
                        var rawValue = key.GetValue(tag, null) as string;

                        bool disabled;
                        if (Boolean.TryParse(rawValue, out disabled))
                        {
                            return disabled;
                        }
                    }
                    catch (Exception)
                    {
                        //if value was deleted or we don't have access rights, just continue
                    }
                }
            }

            return null;
        }

        public static bool IsDisabled(string tag, bool defaultValue)
        {
            var disabled = IsDisabled(tag);
            if (disabled != null)
            {
                return disabled.Value;
            }

            return defaultValue;
        }
        
        private void InitializeCounters(object state)
        {
            try
            {
                // Checked before and again inside the lock, so concurrent or repeated setup runs
                // register and create the counters only once.
                if (initialized)
                {
                    return;
                }

                lock (definitions)
                {
                    if (initialized)
                    {
                        return;
                    }

                    // An empty instance name asks for a single-instance category, and a non-empty
                    // one asks for a multi-instance category.
                    EnsurePerformanceCountersRegistered(categoryName, definitions, !string.IsNullOrEmpty(InstanceName));

                    counters =
                        CreateInstancePerformanceCounters(categoryName, definitions, instanceName, lifeTime)
                        .ToDictionary(k => k.CounterName, v => v);

                    ResetValues();

                    // Set only after every counter was created and reset, so a failure anywhere
                    // leaves the object inactive.
                    initialized = true;
                }
            }
            catch (Exception ex)
            {
                log.Error(string.Format("Initialization failed {0}/{1}", CategoryName, InstanceName), ex);
            }
            finally
            {
                ((EventWaitHandle)state).Set();
            }
        }
        
        protected virtual void ResetValues()
        {
            foreach (var counter in counters)
            {
                try
                {
                    counter.Value.RawValue = 0;
                }
                catch (Exception ex)
                {
                    HandleError(counter.Key, ex);
                }
            }
        }

        private bool Inactive
        {
            get { return (Disabled || !initialized); }
        }

        private void HandleError(string counterName, Exception ex)
        {
            log.Error(counterName, ex);
        }
        
        internal static PerformanceCounter GetPerformanceCounter(string category, string counterName, string instanceName, PerformanceCounterInstanceLifetime instanceLifetime)
        {
            PerformanceCounter pc = null;
            try
            {
                pc = new PerformanceCounter();
                pc.CategoryName = category;
                pc.CounterName = counterName;
                pc.ReadOnly = false;

                // Instance name and lifetime are set only for instance counters. Setting a
                // lifetime on a single-instance counter would not fit its category.
                if (!string.IsNullOrEmpty(instanceName))
                {
                    pc.InstanceName = instanceName;
                    pc.InstanceLifetime = instanceLifetime;
                }

                // sanity check
                try { var tmp = pc.RawValue; return pc; }
                catch (InvalidOperationException) { pc = null; throw; }
            }
            catch (Exception e)
            {
                log.Warn("Error creating counter", e);

                // pc is nulled before the rethrow when the sanity check fails, so RemoveInstance
                // runs only for failures in the property setters.
                if (pc != null && !pc.ReadOnly)
                {
                    try { pc.RemoveInstance(); }
                    catch (Exception exception) { log.Warn("RemoveInstance failed", exception); }
                }

                pc = null;
                throw;
            }
        }

        internal static PerformanceCounter[] CreateInstancePerformanceCounters(string category, CounterCreationDataCollection counterDefs, string instanceName, PerformanceCounterInstanceLifetime lifeTime)
        {
            PerformanceCounter[] counters = new PerformanceCounter[counterDefs.Count];
            for (int i = 0; i < counterDefs.Count; i++)
            {
                PerformanceCounter pc = GetPerformanceCounter(category, counterDefs[i].CounterName, instanceName, lifeTime);
                if (pc == null)
                    break;
                counters[i] = pc;
            }
            return counters;
        }

        internal static void EnsurePerformanceCountersRegistered(string categoryName, CounterCreationDataCollection perfCounterDefs)
        {
            EnsurePerformanceCountersRegistered(categoryName, perfCounterDefs, false);
        }

        internal static void EnsurePerformanceCountersRegistered(string categoryName, CounterCreationDataCollection perfCounterDefs, bool instanceBased)
        {
            try
            {
                bool reinstall = false;
                
                PerformanceCounterCategory[] categories = PerformanceCounterCategory.GetCategories();
                // Looks the category up by exact, case-sensitive name among all categories on the
                // machine.
                PerformanceCounterCategory categoryCounter = categories.Where(n => n.CategoryName == categoryName).FirstOrDefault();
                if (categoryCounter != null)
                {
                    foreach (CounterCreationData data in perfCounterDefs)
                    {
                        try
                        {
                            // Any single missing counter causes the whole category to be deleted
                            // and created again.
                            if (!PerformanceCounterCategory.CounterExists(data.CounterName, categoryName))
                            {
                                //the category does not has required counter, so it is reinstalled
                                reinstall = true;
                                break;
                            }
                        }
                        catch (InvalidOperationException)
                        {
                            reinstall = true;
                            break;
                        }
                    }

                    // A category whose single- or multi-instance type does not match the request
                    // is also recreated.
                    if (categoryCounter.CategoryType != (instanceBased ? PerformanceCounterCategoryType.MultiInstance : PerformanceCounterCategoryType.SingleInstance))
                    {
                        //the type of the counter doesn't match, counter is reinstalled
                        reinstall = true;
                    }
                    if (reinstall)
                    {
                        PerformanceCounterCategory.Delete(categoryName);
                    }
                }
                else
                {
                    //the counter does not exist, and must be created
                    reinstall = true;
                }

                //all counters are register
                if (!reinstall)
                {
                    return;
                }

                log.Debug("Registering performance counters");

                // With no definitions the category is not created, and after a delete it stays
                // removed.
                if (perfCounterDefs.Count > 0)
                {
                    PerformanceCounterCategory.Create(categoryName, string.Empty, instanceBased ? PerformanceCounterCategoryType.MultiInstance : PerformanceCounterCategoryType.SingleInstance, perfCounterDefs);
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged, so the counter creation that follows then fails and
                // initialization stays incomplete.
                log.ErrorFormat("Failed to ensure performance counters are registered. Performance counter may not be available. Error Message: \"{0}\"", ex.Message);
            }
        }
    }

    /// <summary>
    /// This extension of PerformanceCounters is for multiprocess performance counters.  If your process is multi-threaded
    /// then you should use the base Performance Counter class.
    /// 
    /// Note: Do not use this class in anything that needs to be synchronous!  We have this class to borrow the zero thread
    /// version of performance counter initialization and the syncronization for multiple processes.
    /// </summary>
    public class PerformanceCountersMultiProcess : PerformanceCounters
    {
        private EventWaitHandle globalSyncEvent;

        public PerformanceCountersMultiProcess(string categoryName, CounterCreationDataCollection counters) : base(categoryName, counters) { }

        public PerformanceCountersMultiProcess(string categoryName, CounterCreationDataCollection definitions, string instanceName) : base(categoryName, definitions, instanceName) { }

        protected override void ResetValues()
        {
            // The event and mutex names come from the category name, so every process using that
            // category shares them. The event stays set for as long as any process keeps it open.
            globalSyncEvent = new EventWaitHandle(false, EventResetMode.ManualReset, CategoryName.ToString() + "E");

            // Can get around the mutex if the Event indicates that a different app has already reset the counters
            if (globalSyncEvent.WaitOne(0))
                return;

            Mutex counterMutex = new Mutex(false, CategoryName.ToString() + "M");
            // Blocks with no timeout while another process resets the counters. This runs inside
            // the base setup lock on a pool thread.
            counterMutex.WaitOne();

            try
            {
                // Test again now that we own the mutex
                if (globalSyncEvent.WaitOne(0))
                    return;

                base.ResetValues();
                // Set only after a successful reset, so other processes skip their own reset and
                // do not clear values already being counted.
                globalSyncEvent.Set();
            }
            finally
            {
                counterMutex.ReleaseMutex();
                counterMutex.Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The base call closes the counters first. The shared event is released after that.
            base.Dispose(disposing);

            if (globalSyncEvent != null)
            {
                globalSyncEvent.Close();
                globalSyncEvent = null;
            }
        }
    }
}
