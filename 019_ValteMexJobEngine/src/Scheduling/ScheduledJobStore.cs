/*
 * Stores scheduled jobs in a database through IScheduledJobDAL and mirrors them in an in-memory
 * multi-queue ordered for dispatch, plus a map of jobs taken out for execution. EnsureInitialized
 * loads the queue from the database once, and most public methods call it first. peekSignal is set
 * when the job at the head of the queue changes, and GetActualDelta gives the wait until that head
 * job is due. TryGetNextJob moves a due head job into the executing map; ScheduleJob puts it back
 * with new execution data, while JobCompleted drops it and deletes one-time jobs from the
 * database. Code that holds both locks always takes queueLock before executingJobs.
 */
namespace ValteMex.JobEngine.Scheduling {
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using ValteMex.JobEngine.Engine;
    using System.Diagnostics.CodeAnalysis;
    using ValteMex.Logging;
    using ValteMex.JobEngine.Configuration;

    internal class ScheduledJobStore : IScheduledJobStore {
        private static readonly Log log = new Log();
        // for unit testing purpose
        internal static Func<DateTime> CurrentDateTime = () => DateTime.UtcNow;
        /// <summary>
        /// Sentinel LastExecution for jobs that never ran; UpdateJob compares against it to decide
        /// how to recompute a frequency job's next run.
        /// </summary>
        internal static DateTime DefaultNotYetExecutedLastExecution {
            get { return new DateTime(1970, 1, 1); } 
        }

        /// <summary>
        /// Counter stamped on a job each time it is enqueued as new, rescheduled or reloaded;
        /// Interlocked keeps each increment unique across threads.
        /// </summary>
        private long timestamp;
        private IScheduledJobDAL dal;
        private ScheduledJobMultiQueue queue = new ScheduledJobMultiQueue(JobSchedulerSettings.GetSection().RecurringJobInterleave);
        private object queueLock = new object();
        /// <summary>
        /// Jobs dequeued by TryGetNextJob and not yet rescheduled or completed; the dictionary also
        /// serves as its own lock object.
        /// </summary>
        private Dictionary<Guid, ScheduledJobInfo> executingJobs = new Dictionary<Guid, ScheduledJobInfo>();
        private bool initialized;
        /// <summary>
        /// Last known head of the queue, compared by Id in DetectPeekChange to decide whether to
        /// signal.
        /// </summary>
        private ScheduledJobInfo peekJob;
        /// <summary>
        /// An AutoResetEvent: each Set releases one waiter and then resets by itself.
        /// </summary>
        internal EventWaitHandle peekSignal = new AutoResetEvent(false);
        
        public ScheduledJobStore(IScheduledJobDAL dal) {
            if (dal == null)
                throw new ArgumentNullException("activeJobDAL");

            this.dal = dal;
            // The database is loaded at construction; if loading fails with anything other than
            // ApplicationException, initialized stays false and later calls try again.
            EnsureInitialized();
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        public void AddJob(Guid jobId, ScheduledJob scheduledJob) {
            if (scheduledJob == null)
                throw new ArgumentNullException("job");
            
            EnsureInitialized();
            EnsureJobCredentialsProtected(scheduledJob);

            // Duration makes the initial wait positive whatever its sign: a start of 10:00 with an
            // InitialWait of minus five minutes gives 10:05. Cron jobs then move to their first
            // occurrence after that time.
            DateTime nextExecution = scheduledJob.GetScheduleStartTime(CurrentDateTime()) + scheduledJob.InitialWait.Duration();
            if (scheduledJob.ScheduleMethod() == JobScheduleMethod.CronExpression) {
                nextExecution = scheduledJob.GetNextCronOccurence(nextExecution);
            }

            scheduledJob.Job.Compress();
            var jobInfo = new ScheduledJobInfo(jobId, scheduledJob,
                DefaultNotYetExecutedLastExecution, nextExecution, Interlocked.Increment(ref timestamp));
            // The row is written before the job is enqueued, so if the DAL throws, nothing is
            // queued.
            dal.AddScheduledJob(jobInfo);

            lock (queueLock) {
                queue.Enqueue(jobInfo);
                DetectPeekChange();
            }
        }

        public bool RemoveJob(Guid jobId) {
            EnsureInitialized();
            bool removed = false;
            
            lock (queueLock) {
                // Builds a lookup key from jobId, with an empty schedule, minimal times and a zero
                // timestamp.
                var jobInfo = new ScheduledJobInfo(jobId, new ScheduledJob(), DateTime.MinValue, DateTime.MinValue, 0);
                removed = queue.Remove(jobInfo);
                if (!removed) {
                    log.WarnFormat("Job id {0} was not found in job queue", jobId);
                }
            }
            
            // The database row is removed even when the queue had no such job; the result is true
            // if either removal succeeded.
            bool dbRemoved = dal.RemoveScheduledJob(jobId);
            if (!dbRemoved) {
                log.WarnFormat("Job id {0} was not found in database", jobId);
            }

            return removed || dbRemoved;
        }

        public bool RemoveJobs(Guid[] jobIds) {
            if (jobIds == null)
                throw new ArgumentNullException("jobIds");

            EnsureInitialized();
            bool removed = false;

            lock (queueLock) {
                foreach (var jobId in jobIds) {
                    var jobInfo = new ScheduledJobInfo(jobId, new ScheduledJob(), DateTime.MinValue, DateTime.MinValue, 0);
                    var queueRemoved = queue.Remove(jobInfo);
                    if (!queueRemoved) {
                        log.WarnFormat("Job id {0} was not found in job queue", jobId);
                    }
                    else {
                        removed = true;
                    }
                }

                DetectPeekChange();
            }

            int dbRemoved = dal.RemoveScheduledJobs(jobIds);
            if (dbRemoved != jobIds.Length) {
                log.WarnFormat("{0} out of {1} jobs were found and deleted in the database", dbRemoved, jobIds.Length);
            }
            // True when the database deleted any row or the queue removed any job, even if some
            // ids were missing from both.
            return dbRemoved > 0 || removed;
        }

        /// <summary>
        /// Only queued jobs are matched, by namespace ignoring case; jobs sitting in the executing
        /// map are not touched. Ids are passed to the database even when the queue removal failed.
        /// </summary>
        public void RemoveJobs(string productNamespace) {
            if (productNamespace == null)
                throw new ArgumentNullException("productNamespace");
            if (productNamespace.Length == 0)
                throw new ArgumentException("product namespace is empty", "productNamespace");

            List<Guid> removedJobIds = new List<Guid>();
            lock (queueLock) {
                // Iterates over a copy because jobs are removed from the queue inside the loop.
                ScheduledJobInfo[] jobs = queue.ToArray();
                foreach (ScheduledJobInfo jobInfo in jobs) {
                    if (string.Compare(jobInfo.ScheduledJob.Job.JobNamespace, productNamespace, StringComparison.OrdinalIgnoreCase) == 0) {
                        if (!queue.Remove(jobInfo)) {
                            log.WarnFormat("Job id {0} could not be removed from queue", jobInfo.Id);
                        }
                        removedJobIds.Add(jobInfo.Id);
                    }
                }
                DetectPeekChange();
            }
            int counter = dal.RemoveScheduledJobs(removedJobIds.ToArray());
            if (counter != removedJobIds.Count) {
                log.WarnFormat("{0} out of {1} jobs were found and deleted in the database", counter, removedJobIds.Count);
            }
        }

        public void UpdateJob(Guid jobId, ScheduledJob scheduledJob, bool executeImmediately) {
            if (scheduledJob == null)
                throw new ArgumentNullException("job");

            EnsureInitialized();
            EnsureJobCredentialsProtected(scheduledJob);
            scheduledJob.Job.Compress();

            // Both locks are held so a job cannot move between the queue and the executing map
            // while it is being updated.
            lock (queueLock) {
                lock (executingJobs) {
                    DateTime start = scheduledJob.GetScheduleStartTime(CurrentDateTime());
                    DateTime? nextExecution = null;

                    ScheduledJobInfo jobInfo = new ScheduledJobInfo(jobId, scheduledJob, DateTime.MinValue, DateTime.MinValue, 0);
                    ScheduledJobInfo savedJobInfo;
                    // Three cases follow: the job is queued, the job is executing, or the job is
                    // in neither.
                    if (queue.TryFind(jobInfo, out savedJobInfo)) {
                        
                        queue.Remove(jobInfo);
                        // The head is refreshed without signaling; DetectPeekChange at the end
                        // compares with the final head and signals once if it differs.
                        UpdatePeekJob();

                        ScheduledJob oldJob = savedJobInfo.ScheduledJob;
                        savedJobInfo.ScheduledJob = scheduledJob;

                        JobScheduleMethod newScheduleMethod = savedJobInfo.ScheduledJob.ScheduleMethod();

                        switch (newScheduleMethod) {
                            case JobScheduleMethod.Frequency:
                              // For a job that never ran, the old initial wait is removed to
                              // recover the base time: with an old wait of 5 minutes and a next
                              // run of 10:05, the new start is computed from 10:00 and the new
                              // wait is added.
                              if (DefaultNotYetExecutedLastExecution.Equals(savedJobInfo.LastExecution)) {
                                    savedJobInfo.NextExecution =
                                        scheduledJob.GetScheduleStartTime(savedJobInfo.NextExecution - oldJob.InitialWait.Duration())
                                        + scheduledJob.InitialWait.Duration();
                                }
                                else {
                                    // For a job that already ran, the next run is one frequency
                                    // after the schedule start computed from the last execution.
                                    DateTime occurrence = scheduledJob.GetScheduleStartTime(savedJobInfo.LastExecution);
                                    savedJobInfo.NextExecution = occurrence + scheduledJob.Frequency;
                                }

                                // A next run that is already in the past makes the job run now
                                // instead.
                                if (savedJobInfo.NextExecution < CurrentDateTime()) {
                                    executeImmediately = true;
                                }
                                break;

                            case JobScheduleMethod.CronExpression:
                                // First tries the next cron occurrence after the last run; if that
                                // is already past, it takes the next occurrence after the current
                                // start instead of replaying missed runs.
                                DateTime occurrence2 = scheduledJob.GetScheduleStartTime(savedJobInfo.LastExecution);

                                savedJobInfo.NextExecution = savedJobInfo.ScheduledJob.GetNextCronOccurence(occurrence2);

                                if (savedJobInfo.NextExecution < CurrentDateTime()) {
                                    savedJobInfo.NextExecution = savedJobInfo.ScheduledJob.GetNextCronOccurence(start);
                                }

                                break;

                            default:
                                savedJobInfo.NextExecution = scheduledJob.GetScheduleRunAt(start);
                                
                                // A run-at time that has already passed today moves to the same
                                // time tomorrow.
                                if (savedJobInfo.NextExecution < CurrentDateTime()) {
                                    savedJobInfo.NextExecution = savedJobInfo.NextExecution.AddDays(1);
                                }

                                break;
                        }

                        if (executeImmediately) {
                            // A fresh timestamp and the current time put the job in line to run
                            // now.
                            savedJobInfo.Timestamp = Interlocked.Increment(ref timestamp);
                            savedJobInfo.NextExecution = CurrentDateTime();
                        }
                        nextExecution = savedJobInfo.NextExecution;
                        
                        queue.Enqueue(savedJobInfo);
                    } 
                    else if (executingJobs.ContainsKey(jobId)) {
                        // Only the definition of an executing job is replaced; nextExecution stays
                        // null, so the database update below gets a default time with the flag
                        // false.
                        executingJobs[jobId].ScheduledJob = scheduledJob;
                    }
                    else {
                        log.ErrorFormat("The scheduled job {0} was found in the database but not in the dispatch queue. Adding job back.", jobId);
                        // The job is added back as never run and due now.
                        savedJobInfo = new ScheduledJobInfo(jobId, scheduledJob, DefaultNotYetExecutedLastExecution, DateTime.UtcNow, Interlocked.Increment(ref timestamp));
                        nextExecution = savedJobInfo.NextExecution;
                        queue.Enqueue(savedJobInfo);
                    }

                    dal.UpdateScheduledJob(jobId, scheduledJob, nextExecution.GetValueOrDefault(), nextExecution.HasValue);
                    DetectPeekChange();
                }
            }
        }

        public void UpdateScheduledJobExecution(ScheduledJobInfo job) {
            if (job == null)
                throw new ArgumentNullException("job");

            EnsureInitialized();
            dal.UpdateScheduledJobExecution(job);
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void JobCompleted(ScheduledJobInfo job) {
            // Takes no queue lock because it only touches the executing map; recurring jobs keep
            // their database row, while one-time jobs lose it.
            lock (executingJobs) {
                executingJobs.Remove(job.Id);
            }

            bool isOneTimeJob = job.ScheduledJob.IsOneTimeJob();
            if (isOneTimeJob) {
                dal.RemoveScheduledJob(job.Id);
            }
        }

        public void ScheduleJob(ScheduledJobInfo job) {
            lock (queueLock) {
                lock (executingJobs) {
                    // Removes the job from the executing map, saves its execution data and
                    // enqueues it again with a fresh timestamp.
                    executingJobs.Remove(job.Id);
                    dal.UpdateScheduledJobExecution(job);
                    job.Timestamp = Interlocked.Increment(ref timestamp);
                    queue.Enqueue(job);
                    DetectPeekChange();
                }
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        public ScheduledJobInfo FindJobByJobId(Guid jobId) {
            EnsureInitialized();

            // Executing jobs are checked first, and the executing lock is released before the
            // queue lock is taken, so the two locks are never nested here.
            lock (executingJobs) {
                ScheduledJobInfo executingJob;
                if (executingJobs.TryGetValue(jobId, out executingJob)) {
                    return executingJob; // no need to search in queue
                }
            }

            ScheduledJobInfo jobInfo = new ScheduledJobInfo(jobId, new ScheduledJob(), DateTime.MinValue, DateTime.MaxValue, 0);
            lock (queueLock) {
                ScheduledJobInfo savedJob;
                if (!queue.TryFind(jobInfo, out savedJob)) {
                    throw new JobNotFoundException(jobId);
                }

                return savedJob;
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        public bool TryGetNextJob(out ScheduledJobInfo jobInfo) {
            EnsureInitialized();

            jobInfo = null;
            // The count is read without the lock as a quick exit and read again under the lock,
            // because the queue can change in between.
            if (queue.Count > 0) {
                lock (queueLock) {
                    if (queue.Count > 0) {
                        ScheduledJobInfo peek = queue.Peek();
                        DateTime now = DateTime.UtcNow;
                        // Only the head is checked; if it is not due yet, the method returns
                        // false.
                        if (peek.NextExecution <= now) {
                            jobInfo = queue.Dequeue();
                            // Updates the cached head without signaling, so dequeuing a job does
                            // not wake a waiter.
                            UpdatePeekJob();

                            lock (executingJobs) {
                                // Dictionary.Add throws if an entry with the same id is already
                                // present in the executing map.
                                executingJobs.Add(jobInfo.Id, jobInfo);
                            }

                            return true;
                        }
                    }
                }
            }
            return false;
        }

        public TimeSpan GetActualDelta() {
            lock (queueLock) {
                if (queue.Count > 0) {
                    ScheduledJobInfo peek = queue.Peek();
                    TimeSpan result = peek.NextExecution - DateTime.UtcNow;
                    // A job that is already overdue gives zero instead of a negative wait.
                    return result > TimeSpan.Zero ? result : TimeSpan.Zero;
                }
            }
            // An empty queue gives Int32.MaxValue ticks, about 214.7 seconds.
            return TimeSpan.FromTicks(Int32.MaxValue);
        }

        private void UpdatePeekJob() {
            if (queue.Count == 0) {
                peekJob = null;
                return;
            }
            peekJob = queue.Peek();
        }

        /// <summary>
        /// Signals when the queue becomes empty, when a head first appears, or when the head's id
        /// changes; a head that keeps its id but gets a new time is not signaled.
        /// </summary>
        private void DetectPeekChange() {
            if (queue.Count == 0) {
                peekJob = null;
                peekSignal.Set();   // notify scheduler that interval has changed, so it can be recalculated
                return;
            }

            if (peekJob == null) {
                peekJob = queue.Peek();
                peekSignal.Set();
                return;
            }

            ScheduledJobInfo peekJob2 = queue.Peek();
            if (peekJob2.Id != peekJob.Id) {
                peekJob = peekJob2;
                peekSignal.Set();   // notify scheduler that interval has changed, so it can be recalculated
            }    
        }

        public ScheduledJobInfo[] EnumerateScheduledJobs() {
            EnsureInitialized();

            lock (queueLock) {
                // Returns a copy, so callers can read it after the lock is released.
                return queue.ToArray();
            }
        }

        public ScheduledJobInfo[] EnumerateRunningScheduledJobs() {
            EnsureInitialized();

            lock (executingJobs) {
                // Copies the values under the lock so callers can iterate without holding it.
                ScheduledJobInfo[] result = new ScheduledJobInfo[executingJobs.Count];
                int i = 0;
                foreach (var item in executingJobs) {
                    result[i++] = item.Value;
                }
                return result;
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        private void EnsureJobCredentialsProtected(ScheduledJob scheduledJob) {
            // A Windows credential that carries only an unsecured user name is rewritten as a user
            // name credential, which is then protected.
            JobCredential obsoleteCredential = scheduledJob.Job.JobCredential;
            if (obsoleteCredential != JobCredential.Empty
                && obsoleteCredential.CredentialType == JobCredentialType.Windows
                && obsoleteCredential.UserName.SecurityType == SecurityType.None) {
                // this means onlyt user name was passed and the job expects the user to be authenticated (obsolete mode)
                // we protect the username here and pass it as generic credential
                scheduledJob.Job.JobCredential =
                    new JobCredential(new UserNameCredential(obsoleteCredential.UserName));
            }

            Credential credential = scheduledJob.Job.Credential;
            // Any other credential must be non-empty encrypted data; otherwise the job is rejected
            // with an ArgumentException before it is compressed or stored.
            if (credential != Credential.Empty && credential.Data.Name != "EncryptedData") {
                throw new ArgumentException("The credentials need to be protected with RSA.");
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void EnsureInitialized() {
            // The flag is read without a lock; concurrent first calls can each run the reload,
            // which clears and refills the queue under both locks.
            if (initialized) {
                return;
            }
            
            try {
                lock (queueLock) {
                    lock (executingJobs) {
                        queue.Clear();
                        executingJobs.Clear();
                        ScheduledJobInfo[] jobs = dal.EnumerateScheduledJobs();
                        DateTime now = DateTime.UtcNow;
                        if (jobs.Length > 0) {
                            // The recurring part of the queue is sized to the number of loaded
                            // jobs.
                            queue.SetRecurringQueueCapacity(jobs.Length);

                            DateTime prevNextExecution = jobs[0].NextExecution;
                            Random random = new Random();
                            foreach (ScheduledJobInfo job in jobs) {
                                DateTime nextExecution = job.NextExecution;
                                if (prevNextExecution > nextExecution) {
                                    // An ApplicationException thrown here passes through the
                                    // rethrow below and leaves initialized false.
                                    throw new ApplicationException("The elements are not sorted in ascending order.");
                                }
                                job.Timestamp = Interlocked.Increment(ref timestamp);

                                // Overdue jobs are not replayed: cron jobs move to their next
                                // occurrence after now, run-at-time jobs to tomorrow's run time,
                                // and frequency jobs to a random point within one period, such as
                                // 0 to 599 seconds for a 600-second frequency.
                                if (nextExecution < now) {
                                    if (job.ScheduledJob.ScheduleMethod() == JobScheduleMethod.CronExpression) {
                                        job.NextExecution = job.ScheduledJob.GetNextCronOccurence(now);
                                    }
                                    else if (job.ScheduledJob.ScheduleMethod() == JobScheduleMethod.RunAtTime) {
                                        job.NextExecution = job.ScheduledJob.GetScheduleRunAt(now.Date.AddDays(1));
                                    }
                                    else {
                                        // random.Next returns a value from zero up to but not
                                        // including the bound, and a bound of zero gives zero, so
                                        // a frequency under one second runs now.
                                        job.NextExecution = now.AddSeconds(random.Next((int) job.ScheduledJob.Frequency.TotalSeconds));
                                    }
                                }

                                queue.Enqueue(job);
                            }
                        }
                    }
                }
                // Set only after a complete load, so a failed load is retried on the next call.
                initialized = true;
            }
            catch (ApplicationException) {
                throw;
            }
            catch (Exception ex) {
                // Other failures are logged and swallowed; the store keeps whatever was loaded so
                // far and tries again later.
                log.Error("Exception caught while initializing ScheduledJobStore", ex);
            }
        }
    }
}
