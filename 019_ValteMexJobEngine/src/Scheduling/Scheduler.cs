/*
 * Runs the scheduling loop that takes due jobs from a ScheduledJobStore, passes each through a
 * dispatching filter and submits it to an IJobEngine, then handles the engine's completion by
 * working out a recurring job's next run or closing a one-time job, and hands results to an
 * IResultDispatcher. Schedule runs on the caller's thread until the stop handle is set, capping
 * jobs per second from the throttle cache and waiting between jobs on the store's peek signal.
 * Engine events reach the scheduled job through a locked dictionary from execution id to scheduled
 * job id, which DispatchJob fills before submitting and OnJobComplete empties in a finally block.
 * Execution delays go into a ring buffer that is averaged into an event each time it fills.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using ValteMex.JobEngine.Configuration;
using ValteMex.JobEngine.Engine;
using ValteMex.Logging;
using ValteMex.JobEngine.Throttling;

namespace ValteMex.JobEngine.Scheduling {
    /// <summary>
    /// Provides the scheduling of jobs.
    /// </summary>
    /// <remarks>
    /// This class is thread-safe.
    /// </remarks>
    internal class Scheduler {
        static readonly Log log = new Log();

        ScheduledJobStore store;
        /// <summary>
        /// Marker for "no next execution": DispatchJob sets it as NextExecution while a job runs,
        /// and HandleOneOffJobResult sets it for a finished one-time job.
        /// </summary>
        DateTime emptyDateTime = new DateTime(1970, 1, 1);
        IJobEngine engine;
        IResultDispatcher resultDispatcher;
        IThrottleGroupCache throttleCache;
        /// <summary>
        /// The setter rejects null, so ShouldDispatchJob can call the filter without a null check.
        /// </summary>
        DispatchingFilterBase dispatchingFilter = new DispatchingFilterTerminator();

        /// <summary>
        /// Every read and write takes a lock on this dictionary itself. CancelJob searches it by
        /// value, so the lookup from a scheduled id to an execution id is a linear scan that
        /// returns the first match.
        /// </summary>
        Dictionary<Guid, Guid> mappingExecutedToScheduled = new Dictionary<Guid, Guid>(); // key = execution job id, value = scheduled job id

        /// <summary>
        /// Read once from settings. It sizes the delay ring buffer and is the divisor of the
        /// average, so it must be at least 1: with 0 the first write into the empty buffer throws
        /// IndexOutOfRangeException.
        /// </summary>
        int jobExectuionCount = JobSchedulerSettings.GetSection().JobExectuionCount;
        /// <summary>
        /// Holds the last jobExectuionCount dispatch delays in milliseconds, in ring order.
        /// </summary>
        int[] jobExectutionDelayBuffer;
        /// <summary>
        /// HandleJobResult takes its "now" from this delegate when it measures how far the next
        /// execution must be moved forward. Replacing it changes that reference time.
        /// </summary>
        internal Func<DateTime> JobCompleteDateTimeNow =
            () => {
                return DateTime.UtcNow;
            };

        public event EventHandler<ScheduledJobChangeEventArgs> ScheduledJobChanged;
        public event EventHandler<ScheduledJobProgressEventArgs> ScheduledJobProgress;
        public event EventHandler<ScheduledJobExecutionDelayEventArgs> ScheduledJobExecutionDelay;

        public DispatchingFilterBase DispatchingFilter
        {
            get { return dispatchingFilter; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value");
                dispatchingFilter = value;
            }
        }

        public Scheduler(ScheduledJobStore store, IJobEngine engine, IResultDispatcher resultDispatcher, IThrottleGroupCache throttleCache) {
            //cannot be null
            if (store == null)
                throw new ArgumentNullException("store");
            if(engine == null)
                throw new ArgumentNullException("engine");
            if (resultDispatcher == null)
                throw new ArgumentNullException("resultDispatcher");
            if(throttleCache == null)
                throw new ArgumentNullException("throttleCache");

            this.store = store;
            this.engine = engine;
            this.throttleCache = throttleCache;
            // Handlers are attached here, before any dispatch. Events for execution ids that have
            // no mapping are logged and discarded.
            this.engine.JobComplete += OnJobComplete;
            this.engine.JobProgress += OnJobProgress;

            this.resultDispatcher = resultDispatcher;
            this.jobExectutionDelayBuffer = new int[jobExectuionCount];
        }

        /// <summary>
        /// Starts the scheduling process
        /// </summary>
        /// <param name="stop">Shutdown signal</param>
        public void Schedule(WaitHandle stop) {
            //check argument
            if (stop == null)
                throw new ArgumentNullException("stop");

            // Write position in jobExectutionDelayBuffer; it wraps to 0 each time the buffer
            // fills.
            int jobExecutionIndex = 0;


            // WaitAny returns the index of the handle that fired, so 0 always means stop. A signal
            // on peekSignal ends a wait before delta runs out.
            WaitHandle[] waitHandles = new WaitHandle[] { stop, store.peekSignal };
            TimeSpan delta = TimeSpan.Zero;

            // Per-second budget. It is fetched again at the start of each new one-second window,
            // so throttle changes take effect within about a second.
            int scheduleJobsPerSecond = throttleCache.GetSchedulingJobsPerSecond();

            // Throttling window uses UTC ticks, as job times do, so a daylight-saving change does
            // not stretch it past one second.
            long limitTime = DateTime.UtcNow.Ticks + TimeSpan.TicksPerSecond;
            // currentTime and scheduledJobsInSameSecond track the current window: how many jobs
            // were scheduled since limitTime was last moved.
            long currentTime = 0;
            int scheduledJobsInSameSecond = 0;


            while (!stop.WaitOne(0, false)) {
                if (store.TryGetNextJob(out ScheduledJobInfo job)) {
                    // Positive when the job is late. For example, NextExecution 10:00:00.000 and
                    // now 10:00:00.250 give 250; a job taken early gives a negative value.
                    int delay = (int)(DateTime.UtcNow - job.NextExecution).TotalMilliseconds;
                    jobExectutionDelayBuffer[jobExecutionIndex++] = delay;
                    // With a count of 100, the average event is raised after the 100th, 200th, ...
                    // job, each time over the last 100 delays.
                    if (jobExecutionIndex == jobExectuionCount) {
                        jobExecutionIndex = 0;
                        CalculateAverageJobDelay();
                    }
                    if (log.IsDebugEnabled)
                        log.DebugFormat("Scheduling job id {0}. Delta: {1}", job.Id, delay);
                    
                    // DateTime.MinValue means the schedule has no end. A schedule past its end is
                    // not removed but pushed to year 9999 and stored again, and it does not count
                    // against the per-second budget.
                    if (job.ScheduledJob.End != DateTime.MinValue && job.ScheduledJob.IsScheduleEndTime(DateTime.UtcNow))
                    {
                        log.DebugFormat("Scheduling job id {0} reached end time {1}", job.Id, job.ScheduledJob.End);
                        job.NextExecution = new DateTime(9999, 1, 1);
                        store.ScheduleJob(job);
                    }                        
                    else
                    {
                        if (ShouldDispatchJob(job))
                        {
                            this.DispatchJob(job);
                        }
                        else
                        {
                            // A filtered-out job never reaches the engine. With a null result, a
                            // recurring job is moved to its next run as a skipped execution and a
                            // one-time job is closed with a Failed result; Guid.Empty is passed
                            // because no execution exists.
                            this.HandleJobResult(Guid.Empty, job, null);
                        }
                        // Dispatched and skipped jobs both use up the per-second budget.
                        scheduledJobsInSameSecond++;
                    }
                }

                // A zero delta is treated as "more work is ready now".
                delta = store.GetActualDelta();
                currentTime = DateTime.UtcNow.Ticks;


                // Once the window has passed, the counter resets. For example, if limitTime was
                // 12:00:01.000 and now is 12:00:01.020, the next window ends at 12:00:02.020.
                if (limitTime <= currentTime) {
                    scheduledJobsInSameSecond = 0;
                    limitTime = currentTime + TimeSpan.TicksPerSecond;
                    scheduleJobsPerSecond = throttleCache.GetSchedulingJobsPerSecond();
                }

                // Work is ready and budget remains, so the loop goes straight back for the next
                // job without waiting.
                if (delta == TimeSpan.Zero && scheduledJobsInSameSecond < scheduleJobsPerSecond)
                    continue;

                // Budget used up: sleep out the rest of the window on stop alone, ignoring
                // peekSignal, then subtract that sleep from delta. For example, with 300 ms left
                // and a delta of 1 s, the loop sleeps 300 ms and then waits up to 700 ms. If stop
                // is set during the sleep, the WaitAny below returns 0 at once.
                if (scheduledJobsInSameSecond == scheduleJobsPerSecond) {
                    TimeSpan timeout = TimeSpan.FromTicks(limitTime - currentTime);
                    stop.WaitOne(timeout, false);

                    if (delta > timeout)
                        delta = delta.Subtract(timeout);
                    else
                        delta = TimeSpan.Zero;
                }

                //WaitOne can accpet 32bit only
                if (delta.TotalMilliseconds > int.MaxValue)
                    delta = TimeSpan.FromMilliseconds(int.MaxValue);

                // Waits for stop, a store signal or delta, whichever comes first. Only the stop
                // index ends the loop; a signal or a timeout loops back to TryGetNextJob.
                if (WaitHandle.WaitAny(waitHandles, delta, false) == 0)
                    break;
            }

        }

        /// <summary>
        /// Cancels a scheduled job
        /// </summary>
        /// <param name="scheduledJobID"></param>
        public void CancelJob(Guid scheduledJobID) {
            // Only a job whose execution is still mapped, that is one submitted and not yet
            // completed, is passed to the engine. Otherwise the call does nothing.
            Guid executionID;
            if (TryGetExecutionMapping(scheduledJobID, out executionID))
                engine.CancelJob(executionID);
        }

        /// <summary>
        /// Scheduler calls this method when a job is ready to be run.
        /// </summary>
        /// <param name="jobInfo"></param>
        private void DispatchJob(ScheduledJobInfo jobInfo) {
            // Started is raised before the job is submitted. Finished is raised later from
            // HandleJobResult.
            this.RaiseScheduledJobChange(new ScheduledJobChangeEventArgs(jobInfo.Id, JournalAction.Started));
            Guid jobExecutionID = Guid.NewGuid();

           
            // The mapping is stored before SubmitJob, so a completion raised at once still finds
            // its scheduled job.
            this.StoreExecutionMapping(jobExecutionID, jobInfo.Id);

            // LastExecution becomes the dispatch time, and Frequency scheduling later adds its
            // interval to it. NextExecution is cleared to the empty marker while the job runs.
            this.UpdateJobRuntimeInfo(jobInfo, DateTime.UtcNow, emptyDateTime);

            // JobExecutionInfo carries the scheduled job id alongside the new execution id.
            this.engine.SubmitJob(jobExecutionID, jobInfo.ScheduledJob.Job, new JobExecutionInfo(jobInfo.Id));
        }

        private bool ShouldDispatchJob(ScheduledJobInfo jobInfo) {
            return this.dispatchingFilter.ShouldDispatch(jobInfo);
        }

        /// <summary>
        /// Event from JobEngine when a job finishes.
        /// </summary>
        /// <param name="state"></param>
        /// <param name="e"></param>
        private void OnJobComplete(Object state, JobCompleteEventArgs e) {
            // The finally block cleans up the engine's stored results and removes the mapping on
            // every path, including the early returns.
            try {
                ScheduledJobInfo scheduledJob;
                Guid scheduledJobId;


                if (!this.TryGetScheduledMapping(e.Id, out scheduledJobId)) {
                    log.WarnFormat("scheduled job has not found for job execution id {0}. Discarding the result", e.Id);
                    return;
                }

                try {
                    scheduledJob = this.store.FindJobByJobId(scheduledJobId);
                } catch (JobNotFoundException) {
                    log.WarnFormat("scheduled job {0} has been deleted before the execution was finished. Discarding the result", scheduledJobId);
                    return;
                }

                // An Unknown result is passed on as null, so it is handled like a skipped
                // execution.
                if (e.Result == JobResult.Unknown)
                    this.HandleUnknownJobResult(e, scheduledJob);
                else
                    this.HandleFinishedJobResult(e, scheduledJob);

            } finally {
                this.engine.CleanupJobResults(new[] { e.Id });
                this.RemoveExecutionMapping(e.Id);
            }
        }

        private void OnJobProgress(Object sender, JobProgressEventArgs e) {
            Guid scheduledJobId;

            if (!this.TryGetScheduledMapping(e.Id, out scheduledJobId)) {
                log.WarnFormat("scheduled job has not found for job execution id {0}. Discarding the progress", e.Id);
                return;
            }

            ScheduledJobInfo scheduledJob;

            try {
                scheduledJob = this.store.FindJobByJobId(scheduledJobId);
            } catch (JobNotFoundException) {
                log.WarnFormat("scheduled job {0} has been deleted before the execution was finished. Discarding the progress", scheduledJobId);
                return;
            }

            // NotificationAddress goes to the Uri constructor, so a null or malformed address
            // throws here, and the event is then not raised.
            ScheduledJobProgressEventArgs args = new ScheduledJobProgressEventArgs(
                scheduledJobId,
                new Uri(scheduledJob.ScheduledJob.NotificationAddress),
                e.Progress,
                scheduledJob.ScheduledJob.State);

            ScheduledJobProgress?.Invoke(this, args);
        }


        private void HandleFinishedJobResult(JobCompleteEventArgs e, ScheduledJobInfo jobInfo) {
            HandleJobResult(e.Id, jobInfo, e.Result);
        }

        private void HandleUnknownJobResult(JobCompleteEventArgs e, ScheduledJobInfo jobInfo) {
            HandleJobResult(e.Id, jobInfo, null);
        }

        private void HandleJobResult(Guid cleanUpGuid, ScheduledJobInfo jobInfo, JobResult jobResult) {
            if (jobInfo.ScheduledJob.IsOneTimeJob())
                this.HandleOneOffJobResult(jobInfo, jobResult);
            else {
                // The reference time the next execution must reach, derived from the replaceable
                // clock.
                DateTime scheduleStartTime = jobInfo.ScheduledJob.GetScheduleStartTime(this.JobCompleteDateTimeNow());
                JobScheduleMethod scheduleMethod = jobInfo.ScheduledJob.ScheduleMethod();

                DateTime nextExecution;
                switch (scheduleMethod) {
                    case JobScheduleMethod.Frequency:
                        // The interval is scaled by the throttle group's factor. For example,
                        // LastExecution 10:00, Frequency 15 min and a factor of 2 give 10:30.
                        nextExecution = jobInfo.LastExecution + TimeSpan.FromMinutes(jobInfo.ScheduledJob.Frequency.TotalMinutes * this.throttleCache.GetScalingFactor(jobInfo.ScheduledJob.Job.ThrottleGroup));
                        break;
                    case JobScheduleMethod.RunAtTime:
                        nextExecution = jobInfo.ScheduledJob.GetScheduleRunAt(scheduleStartTime);
                        break;
                    case JobScheduleMethod.CronExpression:
                        nextExecution = jobInfo.ScheduledJob.GetNextCronOccurence(jobInfo.LastExecution);
                        break;
                    default:
                        throw new NotImplementedException(scheduleMethod.ToString());
                }

                //skip executions until we reach current time
                while (nextExecution < scheduleStartTime) {
                    switch (scheduleMethod) {
                        case JobScheduleMethod.Frequency:
                            nextExecution += TimeSpan.FromMinutes(jobInfo.ScheduledJob.Frequency.TotalMinutes * this.throttleCache.GetScalingFactor(jobInfo.ScheduledJob.Job.ThrottleGroup));
                            break;
                        case JobScheduleMethod.CronExpression:
                            nextExecution = jobInfo.ScheduledJob.GetNextCronOccurence(nextExecution);
                            break;
                        case JobScheduleMethod.RunAtTime:
                            nextExecution = nextExecution.AddDays(1);
                            break;
                        default:
                            throw new NotImplementedException(scheduleMethod.ToString());
                    }
                }

                // The job is stored with its next run and its result dispatched before the
                // missing-plugin check, which may then remove it from the store.
                HandleRecurringJobResult(jobInfo, nextExecution, jobResult);

                // if job finished with missing plugin, then remove it. FB149355
                if (jobResult != null && jobResult.State == JobState.Failed && MissingPluginException.IsOwnMessage(jobResult.Error))
                {
                    log.WarnFormat("Auto-removing job because of missing plugin: {0}", jobResult.Error);
                    store.RemoveJob(jobInfo.Id);
                }
            }
            // Raised for every handled result: dispatched, skipped, recurring and one-time.
            this.RaiseScheduledJobChange(new ScheduledJobChangeEventArgs(jobInfo.Id, JournalAction.Finished));
        }

        private void HandleRecurringJobResult(ScheduledJobInfo jobInfo, DateTime nextExecution, JobResult jobResult) {
            if (log.IsInfoEnabled) {
                if (jobResult != null)
                    log.InfoFormat(CultureInfo.InvariantCulture,
                                        "Scheduled job {0}. Execution id {1}: {2}. Next execution: {3}",
                                        jobInfo.Id,
                                        jobResult.JobId,
                                        jobResult.State,
                                        nextExecution);
                else
                    log.InfoFormat(CultureInfo.InvariantCulture,
                                        "Scheduled job {0}. Skipped execution. Next execution: {1}",
                                        jobInfo.Id,
                                        nextExecution);
            }
            jobInfo.NextExecution = nextExecution;

            try {
                // The job is stored before its result is dispatched. A JobNotFoundException from
                // either call skips whatever remains and is only logged.
                this.store.ScheduleJob(jobInfo);
                if (jobResult != null) {
                    if (jobResult.IsResultStreamed) {
                        // The stream is disposed right after AddResult returns, so the dispatcher
                        // has to finish reading it within that call.
                        using (Stream resultDataStream = this.engine.GetJobResultStream(jobResult.JobId)) {
                            this.resultDispatcher.AddResult(jobInfo, jobResult, resultDataStream);
                        }
                    } else {
                        this.resultDispatcher.AddResult(jobInfo, jobResult, null);
                    }
                }
            } catch (JobNotFoundException) {
                log.WarnFormat("scheduled job {0} has been deleted before the execution was finished. Discarding the result", jobInfo.Id);
            }
        }

        private void HandleOneOffJobResult(ScheduledJobInfo jobInfo, JobResult jobResult) {
            // The empty marker means the job never runs again.
            jobInfo.NextExecution = emptyDateTime;
            if (log.IsInfoEnabled) {
                if (jobResult != null)
                    log.InfoFormat("Scheduled job {0}. Execution id {1}: {2}. Next execution: never", jobInfo.Id, jobResult.JobId, jobResult.State);
                else
                    log.InfoFormat("Scheduled job {0}. Skipped execution. Next execution: never", jobInfo.Id);
            }
              
			try {
                //since JobState.None is considered as an unfinished job, no scheduled result for the job will be created.
                if (jobResult == null) {
                    // A skipped or Unknown run is recorded as Failed, with the scheduled job id as
                    // its JobId, so a result is still produced for it.
                    jobResult = new JobResult(jobInfo.Id, JobState.Failed);
                }

                if (jobResult.IsResultStreamed) {
                    using (Stream resultDataStream = this.engine.GetJobResultStream(jobResult.JobId)) {
                        this.resultDispatcher.AddResult(jobInfo, jobResult, resultDataStream);
                    }
                } else {
                    this.resultDispatcher.AddResult(jobInfo, jobResult, null);
                }

                // The job is marked completed only after its result has been handed to the
                // dispatcher.
                this.store.JobCompleted(jobInfo);

            } catch (JobNotFoundException) {
                log.WarnFormat("scheduled job {0} has been deleted before the execution was finished. Discarding the result", jobInfo.Id);
            }
        }

        private void RaiseScheduledJobChange(ScheduledJobChangeEventArgs e) {
            this.ScheduledJobChanged?.Invoke(this, e);
        }

        private void UpdateJobRuntimeInfo(ScheduledJobInfo jobInfo, DateTime lastExectution, DateTime nextExecution) {
            jobInfo.LastExecution = lastExectution;
            jobInfo.NextExecution = nextExecution;
        }

        private void StoreExecutionMapping(Guid executionID, Guid scheduledJobID) {
            lock (this.mappingExecutedToScheduled) {
                this.mappingExecutedToScheduled[executionID] = scheduledJobID;
            }
        }

        private void RemoveExecutionMapping(Guid executionID) {
            lock (this.mappingExecutedToScheduled) {
                this.mappingExecutedToScheduled.Remove(executionID);
            }
        }

        /// <summary>
        /// The lock covers only the lookup. On a miss the out value is set to Guid.Empty outside
        /// it.
        /// </summary>
        private bool TryGetScheduledMapping(Guid executionID, out Guid scheduledJobID) {
            lock (this.mappingExecutedToScheduled)
                if (this.mappingExecutedToScheduled.TryGetValue(executionID, out scheduledJobID))
                    return true;

            scheduledJobID = Guid.Empty;
            return false;
        }

        /// <summary>
        /// A linear scan over all running executions that returns the first one mapped to the
        /// scheduled id.
        /// </summary>
        private bool TryGetExecutionMapping(Guid scheduledJobID, out Guid executionJobID) {
            lock (this.mappingExecutedToScheduled) {
                foreach (KeyValuePair<Guid, Guid> pair in this.mappingExecutedToScheduled) {
                    if (pair.Value == scheduledJobID) {
                        executionJobID = pair.Key;
                        return true;
                    }
                }
            }
            executionJobID = Guid.Empty;
            return false;
        }

        /// <summary>
        /// Averages the whole buffer. For example, delays of 100, 200 and 300 with a count of 3
        /// give 200; early jobs, with negative delays, lower the average.
        /// </summary>
        private void CalculateAverageJobDelay()
        {
            long sum = 0;
            foreach (var delay in jobExectutionDelayBuffer)
                sum += delay;
            int aproxJobsDelay = (int)sum / jobExectuionCount;
            ScheduledJobExecutionDelayEventArgs args = new ScheduledJobExecutionDelayEventArgs(aproxJobsDelay);
            ScheduledJobExecutionDelay?.Invoke(this, args);
        }
    }
}
