using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Threading;
using System.Xml;
using ValteMex.Logging;
using ValteMex.JobEngine.Configuration;

namespace ValteMex.JobEngine.Scheduling
{
    /// <summary>
    /// Dispatch job results to notification providers
    /// </summary>
    internal class ResultDispatcher : IResultDispatcher
    {
        #region Private fields

        private Thread dispatcherThread;
        private Thread[] dispatcherWorkerThreads;

        private WaitHandle shutdownEvent;
        private ResultStoreBase resultStore;
        private TimeSpan dispatchFrequency;
        private DataContractSerializer serializer;
        /// <summary>
        /// Counts queued results. It is raised once per AddResult and lowered only when entries are
        /// deleted.
        /// </summary>
        private int resultQueued;
        private int bytesThreshold;

        /// <summary>
        /// Holds incoming results per address. AddResult fills it under thisLock, and the main
        /// thread swaps it out each round.
        /// </summary>
        private Dictionary<Uri, ResultInfoList> resultQueues = new Dictionary<Uri, ResultInfoList>();
        private object thisLock = new object();
        private static readonly Log log = new Log();

        /// <summary>
        /// activeDic, activeLists and inProgress are guarded together by the lock on activeLists.
        /// activeLists holds at most one list per address, and inProgress names the addresses a
        /// worker is currently dispatching.
        /// </summary>
        private Dictionary<Uri, ResultInfoList> activeDic = new Dictionary<Uri, ResultInfoList>();
        private List<ResultInfoList> activeLists = new List<ResultInfoList>();
        private HashSet<Uri> inProgress = new HashSet<Uri>();

        #endregion Private fields

        #region Public events

        /// <summary>
        /// ScheduledJobFinished event
        /// </summary>
        public event EventHandler<ScheduledJobFinishedEventArgs> ScheduledJobFinished;
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        ///	<param name="shutdownEvent">Shutdown event</param>
        ///	<param name="resultStore">Result store to use</param> 
        /// <param name="dispatchFrequency">Frequency for checking results to be dispatched</param>
        public ResultDispatcher(WaitHandle shutdownEvent, ResultStoreBase resultStore, TimeSpan dispatchFrequency)
            : this(shutdownEvent, resultStore, dispatchFrequency, int.MaxValue,1)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        ///	<param name="shutdownEvent">Shutdown event</param>
        ///	<param name="resultStore">Result store to use</param> 
        /// <param name="dispatchFrequency">Frequency for checking results to be dispatched</param>
        /// <param name="bytesThreshold">Accumulated result size in bytes that triggers a notification</param>
        public ResultDispatcher(WaitHandle shutdownEvent, ResultStoreBase resultStore, TimeSpan dispatchFrequency, int bytesThreshold)
            : this(shutdownEvent, resultStore, dispatchFrequency, bytesThreshold, 1)
        {
        }
        #endregion Constructor

        public ResultDispatcher(WaitHandle shutdownEvent, ResultStoreBase resultStore, TimeSpan dispatchFrequency, int bytesThreshold, int threadCount)
        {
            if (shutdownEvent == null) throw new ArgumentNullException("shutdownEvent");
            if (resultStore == null) throw new ArgumentNullException("resultStore");
            if (bytesThreshold <= 0) throw new ArgumentOutOfRangeException("bytesThreshold", bytesThreshold, "Must be > 0");
            if (threadCount <= 0) throw new ArgumentOutOfRangeException("threadCount", threadCount, "Must be > 0");

            this.bytesThreshold = bytesThreshold;
            this.shutdownEvent = shutdownEvent;
            this.resultStore = resultStore;
            this.dispatchFrequency = dispatchFrequency;

            this.dispatcherThread = new Thread(new ThreadStart(this.DispatcherThreadMain));
            this.dispatcherThread.Name = "ResultDispatcher";

            this.dispatcherWorkerThreads = new Thread[threadCount];
            for (int i = 0; i < threadCount; i++)
            {
                Thread thread = new Thread(new ThreadStart(this.DispatcherThreadWorker));
                thread.Name = "ResultWorker" + i;
                // Only the workers are background threads. The main dispatcher thread keeps the
                // process alive until shutdown.
                thread.IsBackground = true;
                this.dispatcherWorkerThreads[i] = thread;
            }

            this.serializer = new DataContractSerializer(typeof(FinishedJobInfo));
        }

        #region Public properties

        /// <summary>
        /// Gets the number of result queued
        /// </summary>
        public int ResultQueued
        {
            get
            {
                // Read with memory barriers
                return Interlocked.CompareExchange(ref resultQueued, 0, 0);
            }
        }
        #endregion

        #region ResultDispatcher Members

        /// <summary>
        /// Add a job result to be dispatched
        /// </summary>
        /// <remarks>
        /// The method body either takes all or none of the queue lock. So no need for synchronization in the method logic.
        /// </remarks>
        /// <param name="job">Scheduled job</param>
        /// <param name="result">Job result</param>
        /// <param name="responseStream">Stream result</param>
        public void AddResult(ScheduledJobInfo job, JobResult result, Stream responseStream)
        {
            if (job == null) throw new ArgumentNullException("job");
            if (result == null) throw new ArgumentNullException("result");
            if (result.IsResultStreamed && responseStream == null) throw new ArgumentNullException("responseStream");

            // A null or malformed address throws here, before anything is stored.
            Uri address = new Uri(job.ScheduledJob.NotificationAddress);

						// Since the store of octet stream is not transactional
						// this variable is used to track wheter the octet stream
						// have been already stored. Probably this should be mitigated by 
						// probably change of the way we store the 2 items, or even
						// deciding a proper way to do the transactional storing.
						bool octetStreamStored = false;

            // JESB-231 if the dispatcher act as a singleton or as a worker thread  
            // activeLists or resultQueues maybe updated by its parent so we need add a lock.
            // cause result come from multi-thread.
            while (true)
            {
                ResultInfoList pair;
                // Get-or-create runs under thisLock so that concurrent results for one address
                // share a single list.
                lock (thisLock)
                {
                    if (!resultQueues.ContainsKey(address))
                    {
                        resultQueues.Add(address, new ResultInfoList(address));
                    }
                    pair = resultQueues[address];
                }
                if (!octetStreamStored)
                {
                    // Store the result
                    this.StoreJobResult(new FinishedJobInfo(job.Id, job.LastExecution, job.ScheduledJob.State, result), responseStream);
                    octetStreamStored = true;
                }
                lock (pair)
                {
                    // Dispatched is set only after a list has left resultQueues. Retrying
                    // therefore fetches or creates a fresh list instead of appending to one that
                    // is being merged or enumerated.
                    if (pair.Dispatched)
                    {
                        continue;
                    }
                    // Expiration is UTC now plus the job's ResultTTL. For example, a result added
                    // at 10:00 with a one-hour TTL expires at 11:00.
                    pair.List.Add(new ResultInfo(job.Id, result.JobId, DateTime.UtcNow + job.ScheduledJob.Job.ResultTTL));
                }
                break;
            }
            Interlocked.Increment(ref this.resultQueued);
        }
        /// <summary>
        /// Start dispatching results
        /// </summary>
        public void Start()
        {
            if (log.IsDebugEnabled) log.Debug("Start");

            this.dispatcherThread.Start();
            // The main thread moves queues into activeLists, and the workers drain them.
            Array.ForEach(this.dispatcherWorkerThreads, n => n.Start());
        }

        /// <summary>
        /// Waits for all worker threads to finish
        /// </summary>
        public void Join()
        {
            this.dispatcherThread.Join();
            // Returns only after shutdownEvent is signaled and every thread has finished its
            // current round.
            Array.ForEach(this.dispatcherWorkerThreads, n => n.Join());

        }

        /// <summary>
        /// Delete old job results
        /// </summary>
        public void DeleteOldResults()
        {
            // OldResultsThreshold is in minutes. For example, 60 deletes store entries created
            // more than an hour ago in UTC.
            this.resultStore.DeleteOldEntries(DateTime.UtcNow.AddMinutes(-JobSchedulerSettings.GetSection().OldResultsThreshold));
        }

        /// <summary>
        /// Gets stream for the specified job result
        /// </summary>
        /// <param name="jobId">Scheduled job id</param>
        /// <param name="streamName">Stream name</param>
        /// <returns>Job result stream</returns>
        public Stream GetJobResultStream(Guid jobId, string streamName)
        {
            return this.resultStore.GetJobResultStream(jobId, streamName);
        }

        /// <summary>
        /// Deletes job results
        /// </summary>
        /// <param name="jobId">Scheduled job id</param>
        public void DeleteJobResult(Guid jobId)
        {
            try
            {
                // The entry can still disappear between the check and the delete. A missing entry
                // is only logged.
                if (this.resultStore.ContainsJobResult(jobId))
                {
                    this.resultStore.DeleteJobResult(jobId);
                }
            }
            catch (JobNotFoundException)
            {
                log.WarnFormat("Result stream for job execution {0} not found", jobId);
            }
        }
        #endregion
        #region Private methods

        /// <summary>
        /// Result dispatch thread entry point
        /// </summary>
        private void DispatcherThreadMain()
        {
            try
            {
                // Go on while we don't receive the shutdown event
                while (!this.shutdownEvent.WaitOne((int)this.dispatchFrequency.TotalMilliseconds, false))
                {
                    Dictionary<Uri, ResultInfoList> queues;
                    ResultInfoList existing;

                    lock (thisLock) // to avoid deadlocks, maintain an agreed lock acquisition order (activeLists, resultQueues) => this lock (thisLock) must be acquired first, then we try to acquire the activeLists lock
                    {
                        // After the swap, new AddResult calls go into the fresh dictionary.
                        // Callers that already hold a list from the old one still lock that list,
                        // so the lists are locked below.
                        queues = resultQueues;
                        resultQueues = new Dictionary<Uri, ResultInfoList>();
                    }

                    lock (activeLists)
                    {
                        //JESB-262 Think twice before I make a change here. 
                        //"activeDic" has to lock before the operation against it even if
                        //looping through "queues" does not, cause the ResultDispatcherWorker and its 
                        //parent, ResultDispatcherSingleton, is not locked against them. A better option is
                        //to merge the "activeDic" and "activeLists" and introduce a ResultInfoListComparer.

                        foreach (KeyValuePair<Uri, ResultInfoList> pair in queues)
                        {
                            // The first list for an address becomes its active list. Later lists
                            // for the same address are merged into it.
                            if (!activeDic.TryGetValue(pair.Key, out existing))
                            {
                                activeDic[pair.Key] = pair.Value;
                                activeLists.Add(pair.Value);
                            }
                            else
                            {
                                //No other thread is enumerating unlocked items in activeLists
                                //JESB-231 the sync for pair is required.its item can updated 
                                //while here AddResult; activeLists pair.List will be updated while dispatching.
                                lock (pair.Value)
                                {
                                    pair.Value.Dispatched = true; //JESB-229
                                }
                                // existing is still in activeLists, so no worker has taken it yet
                                // and its list is not being enumerated.
                                lock (existing)
                                {
                                    existing.List.AddRange(pair.Value.List);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Log the exception and rethrow
                log.Fatal("Unexpected exception on result dispatcher thread", ex);
                // Rethrowing an unhandled exception on a thread ends the process under the default
                // policy.
                throw;
            }
        }

        private void DispatcherThreadWorker()
        {
            try
            {
                // Go on while we don't receive the shutdown event
                while (!this.shutdownEvent.WaitOne((int)this.dispatchFrequency.TotalMilliseconds, false))
                {
                    // Each round drains every address that no other worker is dispatching.
                    DispatchJobResults();
                }
            }
            catch (Exception ex)
            {
                // Log the exception and rethrow
                log.Fatal("Unexpected exception on result worker thread", ex);
                throw;
            }
        }

        /// <summary>
        /// Dispatch job results for a specified notification provider
        /// </summary>
        ///<remarks>
        /// activeLists is a shared data consider: catch-22 when Popup to Active.
        /// Main thread will ActiveToActive; Popup to Active scenario will cause 
        /// ActiveToActive dead lock thus;
        /// ActiveToPopup; updatePairs; PopupToActive; check the catch22 then.
        /// </remarks>
        private void DispatchJobResults()
        {
            ResultInfoList pair;
            do
            {
                lock (activeLists)
                {
                    //Make sure it can discover all uri.
                    int i = activeLists.FindIndex(n => inProgress.Add(n.Uri)); //take 1 if there is

                    // Nothing is left to dispatch, so the worker waits for the next round.
                    if (i < 0)
                        break;
                    pair = activeLists[i];
                    activeLists.RemoveAt(i);
                    // Removing the list from both collections keeps them in step. A later merge
                    // for this address then creates a new active list instead of appending to the
                    // one being dispatched here.
                    activeDic.Remove(pair.Uri);
                }

                try
                {
                    DispatchJobResult(pair);
                }
                finally
                {
                    lock (activeLists)
                    {
                        // Running this in finally releases the address even when dispatch throws;
                        // otherwise the address would be skipped forever.
                        inProgress.Remove(pair.Uri);
                    }
                }
            } while (true);
        }

        /// <summary>
        /// Dispatch job results for a specified notification provider
        /// </summary>
        private void DispatchJobResult(ResultInfoList pair)
        {
            lock (pair)
            {
                // From here AddResult no longer appends to this list, so it can be enumerated
                // below without holding its lock.
                pair.Dispatched = true;
            }
            int totalSize = 0;

            List<FinishedJobInfo> results = new List<FinishedJobInfo>();
            List<ResultInfo> persistedResults = new List<ResultInfo>();
            List<ResultInfo> sentResults = new List<ResultInfo>();
            List<ResultInfo> expiredResults = new List<ResultInfo>();
            bool kept = false;
            DateTime now = DateTime.UtcNow;

            foreach (ResultInfo info in pair.List)
            {
                // If the result has expired, add it to the expired results list
                if (info.Expiration < now)
                {
                    expiredResults.Add(info);
                }
                else
                {
                    //We add these in case they expire in next round, and can be
                    //deleted along with persisted
                    sentResults.Add(info);

                    // Once a provider keeps a batch, the remaining entries are neither loaded nor
                    // sent this round. They stay in sentResults and are queued again along with
                    // the kept batch.
                    if (true == kept)
                    {
                        continue; //result is kept
                    }

                    // Load the job result
                    FinishedJobInfo result;
                    try
                    {
                        result = LoadJobResult(info.ExecutionId);
                    }
                    catch (JobNotFoundException)
                    {
                        log.WarnFormat("Scheduled job {0} execution {1} result not found in result store",
                            info.ScheduledJobId, info.ExecutionId);
                        // A missing result is still delivered as Unknown with empty state and
                        // DateTime.MinValue, so the provider learns of the execution.
                        result = new FinishedJobInfo(info.ScheduledJobId, DateTime.MinValue, String.Empty, JobResult.Unknown);
                    }

                    results.Add(result);

                    // Only non-streamed results are deleted or persisted after delivery; streamed
                    // ones stay in the store.
                    if(!result.Result.IsResultStreamed)
                    {
                        persistedResults.Add(info);
                    }

                    // Add to the result size
                    if (result.Result.Output != null)
                    {
                        // The size counts Output length plus two bytes per State character. For
                        // example, an Output of length 1000 with a 50-character State adds 1100.
                        totalSize += result.Result.Output.Length;
                    }
                    if (!String.IsNullOrEmpty(result.State)) totalSize += result.State.Length * 2;
                    // If the result is big enough, send it to the provider
                    if (totalSize >= this.bytesThreshold)
                    {
                        ScheduledJobFinishedEventArgs args = new ScheduledJobFinishedEventArgs(pair.Uri, results.ToArray());
                        NotifyJobFinished(args);

                        // Delete the results from the store
                        if (!args.KeepJobResults)
                        {
                            // Delivered entries are not queued again.
                            sentResults.Clear();
                            if (persistedResults.Count > 0)
                            {
                                DeleteJobResults(persistedResults, false);
                            }
                        }
                        else
                        {
                            kept = true;
                            // The entries of a kept batch remain in sentResults, so they are
                            // delivered again in later rounds until they expire.
                            PersistJobResults(persistedResults);
                        }

                        results.Clear();
                        persistedResults.Clear();
                        totalSize = 0;
                    }
                }
            }

            // This sends the remainder that stayed below the threshold.
            if (results.Count > 0)
            {
                // Send results to notification provider
                ScheduledJobFinishedEventArgs args = new ScheduledJobFinishedEventArgs(pair.Uri, results.ToArray());
                NotifyJobFinished(args);

                // Delete the results from the store
                if (!args.KeepJobResults)
                {
                    //we do not delete them in case of it expire in next round.
                    sentResults.Clear();
                    if (persistedResults.Count > 0) 
                    {
                        DeleteJobResults(persistedResults, false);
                    }
                }
                else
                {
                    PersistJobResults(persistedResults);
                }
            }

            //We always need add undelivered failure results back regardless being kept or not
            //This will only happen in case of some exceptions occured in a worker thread.
            if (sentResults.Count > 0) // if these are kept we stil need these to
            {
                // Remaining entries go back to the front of the current queue for this address, so
                // the next round picks them up first.
                AddBackUndeliverableResults(sentResults, pair.Uri);
            }
            //JESB-205
            if (expiredResults.Count > 0) // should not block the above
            {
                // Expired entries are deleted whether or not they were ever delivered.
                DeleteJobResults(expiredResults, true);
            }

        }

        /// <summary>
        /// Persist job results
        /// </summary>
        /// <param name="results">Job result list</param>
        private void PersistJobResults(List<ResultInfo> results)
        {
            foreach (ResultInfo info in results)
            {
                try
                {
                    // A missing entry is only logged and is not queued again.
                    this.resultStore.PersistJobResult(info.ExecutionId);
                }
                catch (JobNotFoundException)
                {
                    //don't add back, cause it's keep in store
                    log.WarnFormat("Result for job execution {0} not found while storing results", info.ExecutionId);
                }
            }
        }

        /// <summary>
        /// Delete job results
        /// </summary>
        /// <param name="results">Job result list</param>
        private void DeleteJobResults(List<ResultInfo> results, bool expiredResults)
        {
            if (log.IsDebugEnabled)
            {
                if (expiredResults)
                {
                    log.DebugFormat("Deleting {0} expired results", results.Count);
                }
                else
                { 
                    log.DebugFormat("Deleting {0} delivered results", results.Count);
                }
            }

            foreach (ResultInfo info in results)
            {
                try
                {
                    this.resultStore.DeleteJobResult(info.ExecutionId);
                }
                catch (JobNotFoundException)
                {
                    log.WarnFormat("Result for job execution {0} not found", info.ExecutionId);
                }
            }
            // The counter drops by every entry attempted, including those that were not found.
            Interlocked.Add(ref this.resultQueued, -results.Count);
        }

        /// <summary>
        /// Adding back undeliverable result
        /// </summary>
        /// <param name="results">job result list</param>
        /// <param name="key">notification provider identity</param>
        /// <remarks>
        /// activeLists is a shared data consider: catch-22 when Popup to Active.
        /// ActiveToActive will dead-lock; so while dispatch update list to resultQueue
        /// , is CPU intensive, the worker threads crush will also dead-lock main thread
        /// updating in the end; it should protect this function i.e. turn it to dispatcher 
        /// atomic.
        /// </remarks>
        private void AddBackUndeliverableResults(List<ResultInfo> results, Uri key)
        {
            if (log.IsDebugEnabled)
            {
                log.DebugFormat("Adding back {0} undeliverable results", results.Count);
            }

            ResultInfoList pair;
            lock (thisLock)
            {
                if (!this.resultQueues.ContainsKey(key))
                {
                    this.resultQueues.Add(key, new ResultInfoList(key));
                }
                pair = this.resultQueues[key];
            }
            lock (pair)
            {
                // Inserting at index 0 keeps the older undelivered entries ahead of results added
                // since.
                pair.List.InsertRange(0, results);
            }
        }

        /// <summary>
        /// Raises the ScheduledJobFinished event
        /// </summary>
        /// <param name="e">ScheduledJobFinishedEventArgs object</param>
        void NotifyJobFinished(ScheduledJobFinishedEventArgs e)
        {
            // JESB-200 Thread safety issue
            if (ScheduledJobFinished != null)
            {
                // Handlers run synchronously on the worker thread and may set KeepJobResults,
                // which is read after this call. An exception thrown by a handler ends the
                // worker's loop.
                this.ScheduledJobFinished(this, e);
            }
        }

        /// <summary>
        /// Store job result in the store
        /// </summary>
        /// <param name="result">Job result</param>
        /// <param name="responseStream">Result stream</param>
        private void StoreJobResult(FinishedJobInfo result, Stream responseStream)
        {
            try
            {
                using (Stream stream = this.resultStore.CreateJobResult(result.Result.JobId))
                {
                    XmlDictionaryWriter writer = XmlDictionaryWriter.CreateBinaryWriter(stream);
                    this.serializer.WriteObject(writer, result);
                    // The writer must be flushed before the stream is handed to AddJobResult so
                    // that all serialized bytes are in it.
                    writer.Flush();

                    this.resultStore.AddJobResult(result.Result.JobId, stream);
                }

                if (result.Result.IsResultStreamed)
                {
                    // Stream data is stored only after the result entry has been added.
                    this.resultStore.AddJobResultStreamData(result.Result.JobId, responseStream);
                }
            }
            catch (Exception ex)
            {
                // Storage errors are logged and swallowed, so AddResult still queues the entry. If
                // the entry is missing at dispatch, it is reported as Unknown.
                log.Error("An error occured when storing the job result", ex);
            }
        }

        /// <summary>
        /// Loads job result for the specified job execution
        /// </summary>
        /// <param name="jobId">Job execution id</param>
        /// <returns>Job result</returns>
        private FinishedJobInfo LoadJobResult(Guid jobId)
        {
            byte[] data = this.resultStore.GetJobResult(jobId);
            // Max quotas allow large results to be read without hitting the default reader limits.
            using (XmlDictionaryReader reader = XmlDictionaryReader.CreateBinaryReader(data, XmlDictionaryReaderQuotas.Max))
            {
                FinishedJobInfo result = (FinishedJobInfo)this.serializer.ReadObject(reader);
                return result;
            }
        }
        #endregion

        #region Job Result Info Holder

        /// <summary>
        /// Job result information holder
        /// </summary>
        private class ResultInfo
        {
            private Guid scheduledJobId;
            private Guid executionId;
            private DateTime expiration;

            /// <summary>
            /// Parameterized Constructor
            /// </summary>
            /// <param name="scheduledJobId">Scheduled job id</param>
            /// <param name="executionId">Execution id</param>
            /// <param name="expiration">Expiration date</param>
            public ResultInfo(Guid scheduledJobId, Guid executionId, DateTime expiration)
            {
                this.scheduledJobId = scheduledJobId;
                this.executionId = executionId;
                this.expiration = expiration;
            }

            /// <summary>
            /// Gets ScheduledJobId property
            /// </summary>
            public Guid ScheduledJobId
            {
                get
                {
                    return this.scheduledJobId;
                }
            }

            /// <summary>
            /// Gets ExecutionId property
            /// </summary>
            public Guid ExecutionId
            {
                get
                {
                    return this.executionId;
                }
            }

            /// <summary>
            /// Gets Expiration property
            /// </summary>
            public DateTime Expiration
            {
                get
                {
                    return this.expiration;
                }
            }
        }
        #endregion
        /// <summary>
        /// To record the status of executions readonly alter with executions.
        /// </summary>
        private class ResultInfoList
        {
            private readonly Uri uri;
            private bool dispatched;
            private List<ResultInfo> list = new List<ResultInfo>();

            public ResultInfoList(Uri uri)
            {
                this.uri = uri;
            }
            public Uri Uri
            {
                get { return this.uri; }
            }

            public List<ResultInfo> List
            {
                get { return list; }
            }

            public bool Dispatched
            {
                get
                {
                    return this.dispatched;
                }
                set
                {
                    this.dispatched = value;
                }
            }
        }
    }
}
