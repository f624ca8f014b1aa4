/*
 * Wraps a callback with a schedule, either a fixed interval with a separate retry interval after
 * failures, or an NCrontab cron expression bounded by start and end dates. A scheduler asks
 * GetNextRunTime when the task is due and then calls Run. Run invokes DoWork, then records
 * lastRunTime, lastSuccessfulRunTime and lastRunResult, which GetNextRunTime reads on the next
 * pass. Subclasses can override DoWork, GetCurrentTime and GetNextRunTime.
 */
using System;
using System.Threading;
using ValteMex.Logging;
using NCrontab;
using ValteMex.Common.Utility;

namespace ValteMex.Common.Utility
{
    public class ScheduledTask
    {
        //this is passed to use by JobScheduler
        private readonly CrontabSchedule cronSchedule = null;
        /// <summary>
        /// Set only by the cron constructor; the interval constructors leave cron mode off.
        /// </summary>
        private readonly bool cronModeEnabled = false;
        private readonly DateTime startingOn;
        private readonly DateTime endingOn;

        //this is passed by use
        private TimeSpan interval;
        private TimeSpan retryInterval;
        protected DateTime lastRunTime;
        protected DateTime lastSuccessfulRunTime;
        private Exception lastRunResult;
        private string name;
        private TimerCallback function;
        private object state;
        private bool rethrowExceptions;
        private static readonly Log log = new Log();

        /// <summary>
        /// The true flag turns any call to this constructor into a compile error.
        /// </summary>
        [Obsolete("Use other prublic Ctor instread", true)]
        public ScheduledTask()
        {
            //do nothing
        }

        public ScheduledTask(string name, TimerCallback function, object state, TimeSpan interval)
            : this(name, function, state, interval, interval)
        {
        }

        public ScheduledTask(string name, TimerCallback function, object state, TimeSpan interval, TimeSpan retryInterval)
            : this(name, function, state, interval, retryInterval, TimeSpan.Zero)
        { }
        public ScheduledTask(string name, TimerCallback function, object state, TimeSpan interval, TimeSpan retryInterval, TimeSpan delay)
        {
            this.name = name;
            this.function = function;
            this.state = state;
            this.interval = interval;
            this.retryInterval = retryInterval;
                       
            // A delay moves the first run forward by faking an earlier run. With a 10-minute
            // interval and a 2-minute delay at 12:00, lastRunTime becomes 11:52, so the first run
            // falls at 12:02. Without a delay lastRunTime stays DateTime.MinValue, which makes the
            // task due at once.
            if (delay > TimeSpan.Zero)
            {
                lastRunTime = lastSuccessfulRunTime = DateTime.Now + delay - interval;
            }
        }

        public ScheduledTask(string name,
            TimerCallback function, object state,
            string cronExpression, DateTime startingOn, DateTime endingOn, DateTime? lastRun)
        {
            this.cronModeEnabled = true;
            this.name = name;
            this.function = function;
            this.state = state;
            // A null or empty expression leaves cronSchedule null, and GetNextRunTime then treats
            // the task as a single run at startingOn.
            if (!string.IsNullOrEmpty(cronExpression))
                this.cronSchedule = CrontabSchedule.Parse(cronExpression);

            // With no previous run, MinValue makes startingOn the base for the first occurrence.
            this.lastRunTime = !lastRun.HasValue ? DateTime.MinValue : lastRun.Value;
            this.startingOn = startingOn;
            this.endingOn = endingOn;
        }

        public TimeSpan Interval
        {
            get { return interval; }
            set { interval = value; }
        }

        public TimeSpan RetryInterval
        {
            get { return retryInterval; }
            set { retryInterval = value; }
        }

        public bool CronModeEnabled
        {
            get { return cronModeEnabled; }
        }

        public void Run()
        {
            try//this is needed every time when a new thread is started
            {
                // Failing to set the UI culture is only logged, so the work still runs.
                Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(new I18NHelper().PrimaryLocale);
            }
            catch(Exception ex)
            {
                log.ErrorFormat("Unable to set CurrentUICulture in ScheduledTask ctor. {0}", ex);
            }
            bool success = false;
            try
            {
                log.InfoFormat("Running {0}", Name);
                DoWork();
                log.InfoFormat("{0} succeeded", Name);
                success = true;
            }
            catch (Exception ex)
            {
                log.Error(Name + " threw an exception.", ex);
                // A failure updates lastRunTime but not lastSuccessfulRunTime, so the retry
                // interval counts from the failed attempt.
                lastRunResult = ex;
                lastRunTime = GetCurrentTime();
                // When rethrowing, success stays false and the success block below is never
                // reached.
                if (rethrowExceptions)
                    throw;
            }

            if (success)
            {
                lastRunResult = null;
                // Both times get one shared timestamp, and clearing lastRunResult switches
                // GetNextRunTime back to the normal interval.
                lastSuccessfulRunTime = lastRunTime = GetCurrentTime();
            }
        }

        public virtual DateTime GetNextRunTime()
        {
            if (cronModeEnabled)
            { 
                if (null == cronSchedule)
                {
                    // Without a cron schedule the task runs once at startingOn; after lastRunTime
                    // reaches startingOn, DateTime.MaxValue is returned, meaning never again.
                    return startingOn > lastRunTime ? startingOn : DateTime.MaxValue;
                }
                // Occurrences are searched from the later of startingOn and the last run, so a
                // task whose start lies in the future waits for it.
                DateTime start = startingOn > lastRunTime ? startingOn : lastRunTime;
                var nextTime = cronSchedule.GetNextOccurrence(start);
                // An occurrence at or after endingOn gives DateTime.MaxValue, which ends the
                // schedule.
                return nextTime < endingOn ? nextTime : DateTime.MaxValue;
            }
            else
            {
                //!!! if time is changed from future to past, GetNextRunTime can assume that it have already been run !!!

                TimeSpan usedInterval = LastRunResult == null ? Interval : RetryInterval;
                // With a 1-hour interval and a 5-minute retry interval, a failure at 10:00 gives
                // 10:05 and a success at 10:00 gives 11:00.
                return LastRunTime + usedInterval;
            }
        }

        /// <summary>
        /// returns time of last run success or try
        /// </summary>
        public DateTime LastRunTime
        {
            get { return lastRunTime; }
        }
        /// <summary>
        /// LastRunResult is not null iff there was some unsuccessful run
        /// </summary>
        public Exception LastRunResult
        {
            get { return lastRunResult; }
        }
        /// <summary>
        /// DateTime.Min if there was never successful run
        /// otherwise returns time of last success
        /// </summary>
        public DateTime LastSuccessfulRunTime
        {
            get { return lastSuccessfulRunTime; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public bool RethrowExceptions
        {
            get { return rethrowExceptions; }
            set { rethrowExceptions = value; }
        }

        /// <summary>
        /// Override this to do the actual work.
        /// </summary>
        protected virtual void DoWork()
        {
            if (function == null)
            {
                throw new InvalidOperationException("ScheduledTask.DoWork called with no function provided. Either override DoWork or provide a function in the constructor.");
            }
            // The state object given to the constructor is passed through to the callback
            // unchanged.
            function(state);
        }

        /// <summary>
        /// DateTime.Now or equivalent. Override to customize.
        /// </summary>
        protected virtual DateTime GetCurrentTime()
        {
            return DateTime.Now;
        }

        public override string ToString()
        {
            return string.Format("{0} every {1}", Name, Interval);
        }
    }
}
