/*
 * Runs named operations periodically on one background thread. Operations are registered with Add,
 * and Begin starts a thread executing Run. Run repeatedly sleeps until the earliest next run time
 * and then runs each operation that is due, until End signals the shutdown event and joins the
 * thread. Each operation records its last run time and exception, and one whose last run failed is
 * next scheduled by its retry interval instead of its normal interval.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using ValteMex.Logging;

namespace ValteMex.JobEngine
{
    public class ScheduledOperationManager
    {
        private static readonly Log log = new Log();

        /// <summary>
        /// Holds one delegate, its schedule and the outcome of its latest run.
        /// </summary>
        private class ScheduledOperation
        {
            public ScheduledOperation(string name, ScheduledMethod method, TimeSpan interval)
                : this(name, method, null, interval, interval)
            {
            }

            public ScheduledOperation(string name, ParameterizedScheduledMethod method,
                                      object state, TimeSpan interval)
                : this(name, (Delegate)method, state, interval, interval)
            {
            }

            /// <summary>
            /// Accepts either delegate type, and DoWork picks the call by runtime type. Both
            /// shorter constructors pass the interval as the retry interval too, so a failure is
            /// retried on the normal schedule.
            /// </summary>
            public ScheduledOperation(string name, Delegate method, object state,
                                      TimeSpan interval, TimeSpan retryInterval)
            {
                if (method == null)
                    throw new ArgumentNullException("method");

                this.name = name;
                function = method;
                this.state = state;
                this.interval = interval;
                this.retryInterval = retryInterval;
            }

            public TimeSpan Interval
            {
                get { return interval; }
            }

            public TimeSpan RetryInterval
            {
                get { return retryInterval; }
            }

            /// <summary>
            /// Exceptions are logged and stored, not rethrown, so one failing operation doesn't
            /// stop the loop. Only success sets lastSuccessfulRunTime, while both outcomes set
            /// lastRunTime.
            /// </summary>
            public void Run()
            {
                try
                {
                    log.DebugFormat("Running {0}", Name);
                    DoWork();
                    log.DebugFormat("{0} succeeded", Name);

                    lastRunResult = null;
                    lastSuccessfulRunTime = lastRunTime = DateTime.Now;
                }
                catch (Exception e)
                {
                    // Note: expected errors should not be handled here. Those errors should not be
                    // bubbling up to this point, regardless.
                    log.Error(string.Format("{0} threw an exception.", Name), e);
                    lastRunResult = e;
                    lastRunTime = DateTime.Now;
                }
            }

            /// <summary>
            /// The next run is measured from the last run, not from a fixed grid: a run finishing
            /// at t with a 5-minute interval is next due at t plus 5 minutes. Before any run,
            /// lastRunTime is DateTime.MinValue, so the operation is due at once.
            /// </summary>
            public virtual DateTime GetNextRunTime()
            {
                TimeSpan nextInterval = LastRunResult == null ? Interval : RetryInterval;
                return LastRunTime + nextInterval;
            }

            #region Properties

            public DateTime LastRunTime
            {
                get { return lastRunTime; }
            }

            public Exception LastRunResult
            {
                get { return lastRunResult; }
            }

            public DateTime LastSuccessfulRunTime
            {
                get { return lastSuccessfulRunTime; }
            }

            public string Name
            {
                get { return name; }
            }

            #endregion

            /// <summary>
            /// Anything that isn't a ScheduledMethod is called as a ParameterizedScheduledMethod
            /// with the stored state.
            /// </summary>
            private void DoWork()
            {
                if (function is ScheduledMethod)
                {
                    ((ScheduledMethod) function) ();
                }
                else
                {
                    ((ParameterizedScheduledMethod) function) (state);
                }
            }

            public override string ToString()
            {
                return string.Format("{0} every {1}", Name, Interval);
            }

            private TimeSpan interval;
            private TimeSpan retryInterval;
            protected DateTime lastRunTime;
            protected DateTime lastSuccessfulRunTime;
            private Exception lastRunResult;
            private string name;
            private Delegate function;
            private object state;
        }

        private List<ScheduledOperation> operations = new List<ScheduledOperation>();
        private Thread thread;
        /// <summary>
        /// Set only by End; Run waits on it while sleeping and polls it after each operation it
        /// runs.
        /// </summary>
        private ManualResetEvent shutdownEvent = new ManualResetEvent(false);

        /// <summary>
        /// Throws InvalidOperationException if nothing is registered when it starts. The operations
        /// lock is held while due operations run, so Add blocks until the pass ends.
        /// </summary>
        public void Run()
        {
            if (operations.Count == 0)
                throw new InvalidOperationException("No operation registered with the scheduler.");

            // Run until we get a shutting down event.
            for (;;)
            {
                DateTime nextRunTime = GetNextRunTime();
                // An overdue operation gives a negative interval, which is clamped to zero so the
                // wait returns at once.
                TimeSpan interval = nextRunTime - DateTime.Now;
                if (interval < TimeSpan.Zero)
                {
                    interval = TimeSpan.Zero;
                }

                // We calculate the 'next run time' above using DateTime.Now, but Windows will never
                // wake up at that time. So when we call it below, we will always get the timeout
                // caused by the time expiring. Add a bit to the interval to account for this.
                interval = interval.Add(TimeSpan.FromMilliseconds(20));

                log.DebugFormat("Sleeping for {0}", interval);
                // Returns true only when the shutdown event is set; a timeout returns false and
                // the loop goes on to run what is due.
                if (shutdownEvent.WaitOne(interval, false))
                {
                    log.Info("Got ShuttingDownEvent. Exiting.");
                    break;
                }

                // We can wake up too early because of the CurrentTime/LastRunTime dichotomy.
                if (DateTime.Now < nextRunTime)
                    log.Debug("Woke up too early!");

                List<ScheduledOperation> operations = new List<ScheduledOperation>();

                lock (this.operations)
                {
                    operations = this.operations;

                    foreach (ScheduledOperation operation in operations)
                    {
                        // Each due operation runs at most once per pass, in registration order,
                        // even if it has fallen several intervals behind.
                        if (operation.GetNextRunTime() <= DateTime.Now)
                        {
                            operation.Run();

                            // See if we've gotten the shutdown event.
                            if (shutdownEvent.WaitOne(0, false))
                            {
                                log.Info("Got ShuttingDownEvent. Exiting.");
                                // This break leaves only the foreach; the outer loop then waits on
                                // the already-set event, which returns at once and exits.
                                break;
                            }
                        }
                    }
                }
            }
        }

        internal int Count { get { return operations.Count; } }

        internal void Add(string name, ParameterizedScheduledMethod operation, object state, TimeSpan interval)
        {
            if (name == null)
                throw new ArgumentNullException("name");
            if (operation == null)
                throw new ArgumentNullException("operation");

            lock (operations)
            {
                operations.Add(new ScheduledOperation(name, operation, state, interval));
            }
        }

        internal void Add(string name, ScheduledMethod operation, TimeSpan interval)
        {
            if (name == null)
                throw new ArgumentNullException("name");
            if (operation == null)
                throw new ArgumentNullException("operation");

            lock (operations)
            {
                operations.Add(new ScheduledOperation(name, operation, interval));
            }
        }

        /// <summary>
        /// Starts the thread only once; later calls do nothing while a thread is recorded.
        /// </summary>
        public void Begin()
        {
            if (thread == null)
            {
                thread = new Thread(Run);
                thread.Name = "ScheduledOperations";
                thread.Start();
            }
        }

        /// <summary>
        /// Can block until the running operation finishes, because the event is checked only
        /// between operations, not during one.
        /// </summary>
        public void End()
        {
            // Signal the thread to shut down.
            shutdownEvent.Set();

            // Wait until the thread does shut down.
            if (thread != null)
            {
                // We just want to wait for it to end, so don't give it a timeout.
                thread.Join();
            }
            thread = null;
        }

        /// <summary>
        /// Gives the earliest next run time, for example t+2s from operations due at t+2s and t+5s,
        /// or DateTime.MaxValue if none are registered.
        /// </summary>
        private DateTime GetNextRunTime()
        {
            DateTime runTime = DateTime.MaxValue;
            DateTime nextTime;

            lock (operations)
            {
                foreach (ScheduledOperation operation in operations)
                {
                    nextTime = operation.GetNextRunTime();
                    if (nextTime < runTime)
                        runTime = nextTime;
                }
            }

            return runTime;
        }
    }
}
