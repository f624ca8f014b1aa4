/*
 * Takes job engine messages from an agent, queues them, and handles them on a pool of background
 * threads, while one responder thread sends replies back through the messaging proxy in batches.
 * Incoming messages go into processingQueue under a lock. Each processing worker takes one message
 * at a time and routes it by MessageType to finished-job results, job progress, router
 * registration or ping handling. Replies go into responseQueue, and the responder empties that
 * whole queue on each pass. Each queue has its own lock object and ManualResetEvent, and disposal
 * sets a flag and signals both events so that waiting workers wake and leave their loops.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Threading;
using ValteMex.AgentManagement.Messaging.Contract;
using ValteMex.AgentManagement.Messaging.Contract.MessageResponses;
using ValteMex.AgentManagement.Messaging.Contract.Subscriptions;
using ValteMex.JobEngine.AgentSupport.MethodParameters;
using ValteMex.JobEngine.AgentSupport.Routing;
using ValteMex.JobEngine.Diagnostics;
using ValteMex.JobEngine.Routing;
using ValteMex.JobEngine.Scheduling;
using ValteMex.Logging;

namespace ValteMex.JobEngine.AgentSupport
{
    /// <summary>
    /// Subscriber to incoming JobEngine messages. Via subscription it will be notified about all incoming messages for the jobengine service received by the agent. It will process them and send back a response if necessary.
    /// </summary>
    internal class JobEngineMessageSubscriber : IJobEngineMessageSubscriber
    {
        /// <summary>
        /// The router supplies the local scheduler at construction and receives throttling updates
        /// for agents that register.
        /// </summary>
        private readonly IJobRouterEngine router;
        private readonly IJobSchedulerInternal scheduler;
        private readonly IMessagingServiceProxy messagingServiceProxy;
        private readonly IRouterTrackingStoreCache jobTrackingStore;
        private readonly List<Thread> processingThreads;
        private readonly JobEnginePerformanceCounters performanceCounters;
        /// <summary>
        /// Each processing thread calls this handler for every message it takes from the queue; it
        /// is ProcessMessage unless the internal constructor is given another one.
        /// </summary>
        private readonly Action<Message> processMessageDelegate;
        /// <summary>
        /// Keyed by the JobId of each finished job's result, so a result the sender sends again is
        /// dropped instead of reaching the scheduler twice.
        /// </summary>
        private readonly RemoteResultsDeduplicator deduplicator;
        private readonly IAgentSupportSettings agentSupportSettings;

        public string SubscriberId
        {
            get { return "JobEngine"; }
        }

        /// <summary>
        /// Raised on the processing thread, only for non-response messages and only after
        /// ProcessMessageByType returned without throwing.
        /// </summary>
        internal event EventHandler<MessageEventArgs> MessageProcessed;

        /// <summary>
        /// Passes a null delegate, so the internal constructor falls back to ProcessMessage.
        /// </summary>
        public JobEngineMessageSubscriber(IJobRouterEngine router, IMessagingServiceProxy messagingServiceProxy, int numberOfProcessingThreads, IRouterTrackingStoreCache jobTrackingStore, IAgentSupportSettings agentSupportSettings)
            : this(router, messagingServiceProxy, numberOfProcessingThreads, jobTrackingStore, agentSupportSettings, null)
        {
        }

        /// <summary>
        /// Threads start inside the constructor, so messages are handled as soon as it returns. The
        /// queues and events are field initializers and exist before any thread starts. With zero
        /// processing threads, queued messages are never taken; a negative count makes the List
        /// capacity constructor throw.
        /// </summary>
        internal JobEngineMessageSubscriber(IJobRouterEngine router, IMessagingServiceProxy messagingServiceProxy, int numberOfProcessingThreads, IRouterTrackingStoreCache jobTrackingStore, IAgentSupportSettings agentSupportSettings, Action<Message> processMessageDeleagate)
        {
            if (router == null) throw new ArgumentNullException("router");
            if (messagingServiceProxy == null) throw new ArgumentNullException("messagingServiceProxy");
            if (jobTrackingStore == null) throw new ArgumentNullException("jobTrackingStore");
            if (agentSupportSettings == null) throw new ArgumentNullException("agentSupportSettings");

            this.router = router;
            // The scheduler is read from the router once, here, and reused for every message.
            scheduler = router.LocalScheduler;
            this.messagingServiceProxy = messagingServiceProxy;
            this.jobTrackingStore = jobTrackingStore;
            performanceCounters = new JobEnginePerformanceCounters();
            this.processMessageDelegate = processMessageDeleagate ?? ProcessMessage;
            this.agentSupportSettings = agentSupportSettings;
            this.deduplicator = new RemoteResultsDeduplicator(agentSupportSettings.RemoteResultsDeduplicatorCleanupPeriod, agentSupportSettings.RemoteResultsDeduplicatorExpirationPeriod);

            // Prepare processing threads
            processingThreads = new List<Thread>(numberOfProcessingThreads);
            for (int i = 0; i < numberOfProcessingThreads; i++)
            {
                // Background threads do not keep the process alive at shutdown.
                var processingThread = new Thread(ProcessingThreadWorker);
                processingThread.IsBackground = true;
                processingThread.Name = "JobEngineMessageSubscriber-" + (i + 1);
                processingThread.Start();
                processingThreads.Add(processingThread);
            }
            // Only one responder exists, so replies are sent one batch at a time. The thread is
            // not kept in a field.
            var respondingThread = new Thread(RespondingThreadWorker);
            respondingThread.IsBackground = true;
            respondingThread.Name = "JobEngineMessageSubscriber-Responder";
            respondingThread.Start();
        }

        private readonly object processingQueueSyncRoot = new object();
        private readonly Queue<Message> processingQueue = new Queue<Message>();
        /// <summary>
        /// The event starts signalled. A worker that finds the queue empty resets it under the same
        /// lock that producers take to Set it, so a message added after the reset always wakes the
        /// worker and no wakeup is lost.
        /// </summary>
        private readonly ManualResetEvent processingWaitHandle = new ManualResetEvent(true);

        private readonly object responseQueueSyncRoot = new object();
        private readonly Queue<Message> responseQueue = new Queue<Message>();
        private readonly ManualResetEvent responseWaitHandle = new ManualResetEvent(true);

        public void ReceiveMessage(Message message)
        {
            if (message == null) throw new ArgumentNullException("message");
            // A single message is wrapped in a one-element array so that both entry points share
            // one enqueue path.
            AddMessageToProcessing(new[] { message });
        }

        public void ReceiveMessages(Message[] messages)
        {
            if (messages == null) throw new ArgumentNullException("messages");
            AddMessageToProcessing(messages);
        }

        // Enqueues messages and then signals processing thread
        private void AddMessageToProcessing(IEnumerable<Message> messages)
        {
            // Enqueue, counter update and Set all happen in one lock, so a consumer can never
            // check for emptiness and reset between a producer's enqueue and its Set.
            lock (processingQueueSyncRoot)
            {
                foreach (var message in messages)
                {
                    processingQueue.Enqueue(message);
                }
                UpdateProcessingQueueSizePerformanceCounter(processingQueue.Count);
                processingWaitHandle.Set();
            }
        }

        // Enqueues responses and signals responding thread
        private void SendMessageResponse(Message message)
        {
            // Replies follow the same lock-then-Set pattern as incoming messages, so the responder
            // cannot miss one.
            lock (responseQueueSyncRoot)
            {
                responseQueue.Enqueue(message);
                UpdateResponseQueueSizePerformanceCounter(responseQueue.Count);
                responseWaitHandle.Set();
            }
        }

        /// <summary>
        /// Returns true once every job in the batch is handled or skipped as a duplicate. Any
        /// exception propagates to ProcessMessageAndSendResponse, which turns it into an Error
        /// reply for the whole batch.
        /// </summary>
        private bool ProcessFinishedJobs(ProcessFinishedJobsParameters parameters, Uri originatingUri)
        {
            foreach (var finishedJobWithTtl in parameters.FinishedJobs)
            {
                // Duplicates are dropped before any tracking or scheduler call. If a later job in
                // the same batch throws, jobs already handed to the scheduler stay handed on; the
                // error response covers the whole batch, and the job that threw is forgotten so
                // that the resent batch delivers it.
                if (deduplicator.AddAndCheckForDuplicate(finishedJobWithTtl.FinishedJob.Result.JobId))
                {
                    if (log.IsDebugEnabled)
                    {
                        log.DebugFormat("Remote job results duplicate detected. Discarding. {0}", finishedJobWithTtl.FinishedJob.Result.JobId);
                    }
                    continue;
                }

                try
                {
                    // For streamed results, the job id is registered with the originating router
                    // URI before the job is tracked and its result is passed to the scheduler.
                    if (finishedJobWithTtl.FinishedJob.Result.IsResultStreamed)
                    {
                        jobTrackingStore.RegisterRemoteResults(finishedJobWithTtl.FinishedJob.Result.JobId, originatingUri);
                    }

                    // Add remote job to the tracking store
                    jobTrackingStore.TrackRemoteJobInMemoryOnly(finishedJobWithTtl.FinishedJob.ScheduledJobId, originatingUri);
                    // Handle remote job result
                    scheduler.AddRemoteResult(parameters.NotificationUri, finishedJobWithTtl.FinishedJob, finishedJobWithTtl.ResultTTL);
                }
                catch
                {
                    // Removing the id lets the same job through when the batch is resent, instead
                    // of having it discarded as a duplicate.
                    deduplicator.Remove(finishedJobWithTtl.FinishedJob.Result.JobId);
                    throw;
                }
            }

            return true;

            // response is sent regardless if method succeeds or fails - sender will resend if needed
        }

        private void ProcessJobProgress(ProcessJobProgressParameters parameters)
        {
            // Progress messages get no reply; any exception from the scheduler is caught and
            // logged in ProcessMessage.
            scheduler.ProcessJobProgress(parameters.NotificationUri, parameters.JobId, parameters.State, parameters.Progress);
        }

        /// <summary>
        /// The source endpoint id is converted to a router URI before the router is updated.
        /// </summary>
        private void RegisterAgentRouter(string sourceEndpointId)
        {
            // Send only router status - if router is available on that agent it will be send back to it along with the status message, otherwise router will only be used to send status update message
            router.UpdateRouterThrottlingData(JobRouterAgentProxy.RouterUriFromEndpointAddress(sourceEndpointId));
        }

        private void SendPingResponse(Message message)
        {
            log.InfoFormat("Received PING message: {0}", message);
            // The ping reply carries the version of the executing assembly.
            var response = PingResponse.CreateUpResponse(Assembly.GetExecutingAssembly().GetName().Version);
            var pingResponse = message.GetResponseMessage(MessageResponseStatus.Ok, response);
            log.InfoFormat("Sending PING response: {0}", pingResponse);
            // The ping reply goes through the response queue like every other reply, so it is sent
            // by the responder thread.
            SendMessageResponse(pingResponse);
        }

        private void ProcessMessage(Message message)
        {
            try
            {
                // Response messages are only logged and dropped; they are never routed by type.
                if (message.IsResponse)
                {
                    log.DebugFormat("Received message response - discarding: {0}", message);
                    // NOTE: Response messages must remain compatible for clients not updated to current contract (with longer timeout) until they are updated.

                    if (message.MessageType == "GetJobResultStream")
                    {
                        log.ErrorFormat("Received unepxected {0} response. Job results download took too long and results are discarded. Increase 'agentMessageTimeout' setting. {1}", "GetJobResultStream", message);
                    }
                }
                else
                {
                    log.DebugFormat("Processing incoming message: {0}", message);
                    ProcessMessageByType(message);

                    // Copying the handler to a local means an unsubscribe between the null check
                    // and the call cannot cause a null invocation.
                    EventHandler<MessageEventArgs> handler = MessageProcessed;
                    if (handler != null)
                    {
                        handler(this, new MessageEventArgs(message));
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed so that the worker thread goes on to the
                // next message; MessageProcessed is not raised in this case.
                log.ErrorFormat("Error processing message '{0}'. {1}", message, ex);
            }
            finally
            {
                // The message is disposed on every path, so handlers and MessageProcessed
                // subscribers may use it only during their call.
                message.Dispose();
            }
        }

        private void ProcessMessageByType(Message message)
        {
            // Only ProcessFinishedJobs and infraPing produce replies; ProcessJobProgress,
            // RegisterAgentEngine and unknown types send nothing back.
            switch (message.MessageType)
            {
                case "ProcessFinishedJobs":
                    ProcessMessageAndSendResponse<ProcessFinishedJobsParameters, bool>(message, ProcessFinishedJobs);
                    break;

                case "ProcessJobProgress":
                    ProcessJobProgress(MessageHelper.GetMessageData<ProcessJobProgressParameters>(message));
                    break;

                case "RegisterAgentEngine":
                    RegisterAgentRouter(message.SourceEndpointId);
                    break;

                case "infraPing":
                    SendPingResponse(message);
                    break;

                default:
                    log.ErrorFormat("Unknown message type '{0}' received. Ignoring.", message.MessageType);
                    break;
            }
        }

        /// <summary>
        /// Resolves the sender's router URI, deserializes the payload, runs the processor and
        /// replies Ok with the result. An exception from any of these steps produces an Error reply
        /// carrying ex.Message. For example, if the third job of a five-job batch throws, the
        /// sender receives one Error reply for the batch.
        /// </summary>
        private void ProcessMessageAndSendResponse<TMessageData, TResult>(Message message, Func<TMessageData, Uri, TResult> processor)
        {
            try
            {
                var originatingUri = JobRouterAgentProxy.RouterUriFromEndpointAddress(message.SourceEndpointId);
                var messageData = MessageHelper.GetMessageData<TMessageData>(message);
                var result = processor(messageData, originatingUri);
                var response = BackwardCompatibilityHandler.GetMessageResponseUsingProperSerialization(message, result, MessageResponseStatus.Ok);
                SendMessageResponse(response);
            }
            catch (Exception ex)
            {
                log.ErrorFormat("Error processing message '{0}'. {1}", message, ex);
                var response = BackwardCompatibilityHandler.GetMessageResponseUsingProperSerialization(message, ex.Message, MessageResponseStatus.Error);
                SendMessageResponse(response);
            }
        }

        /// <summary>
        /// Takes one message per pass and waits on the event only when the queue was empty; the
        /// loop ends once disposed is set.
        /// </summary>
        private void ProcessingThreadWorker()
        {
            while (!disposed)
            {
                try
                {
                    Message message = null;
                    // The count returned is the queue length after the dequeue, and it is what the
                    // pending-messages counter shows.
                    var messageCount = GetMessageFromQueue(processingQueue, processingQueueSyncRoot, processingWaitHandle, ref message);
                    UpdateProcessingQueueSizePerformanceCounter(messageCount);
                    if (message != null)
                    {
                        processMessageDelegate(message);
                    }
                    else
                    {
                        processingWaitHandle.WaitOne();
                    }
                }
                catch (Exception ex)
                {
                    log.Error("Error processing incoming message.", ex);
                    // ProcessMessage catches its own errors, so this catches failures from a
                    // supplied delegate or from the counter update. The delay stops a repeating
                    // fault from spinning the thread.
                    Thread.Sleep(agentSupportSettings.FailedMessageProcessingDelay);
                }
            }
        }

        private void RespondingThreadWorker()
        {
            while (!disposed)
            {
                Message[] messages = null;
                try
                {
                    // Every reply queued so far is taken in a single locked step.
                    var messageCount = GetMessagesFromQueue(responseQueue, responseQueueSyncRoot, responseWaitHandle, ref messages);
                    UpdateResponseQueueSizePerformanceCounter(messageCount);
                    if (messages != null && messages.Length > 0)
                    {
                        // One send per pass. If it throws, the error is logged with the batch size
                        // and, after the delay, the loop reads the queue again.
                        messagingServiceProxy.SendMessages(messages);
                    }
                    else
                    {
                        responseWaitHandle.WaitOne();
                    }
                }
                catch (Exception ex)
                {
                    log.ErrorFormat("Error sending {0} message responses. {1}", messages != null ? messages.Length.ToString(CultureInfo.InvariantCulture) : "no", ex.Message);
                    Thread.Sleep(agentSupportSettings.FailedMessageResponseDelay);
                }
            }
        }

        /// <summary>
        /// Example: with 3 messages queued, one is dequeued into message and 2 is returned. With an
        /// empty queue, the event is reset, message stays unchanged and 0 is returned.
        /// </summary>
        private int GetMessageFromQueue(Queue<Message> queue, object syncRoot, ManualResetEvent waitHandle, ref Message message)
        {
            int numberOfMessagesInQueue;

            lock (syncRoot)
            {
                numberOfMessagesInQueue = queue.Count;
                if (numberOfMessagesInQueue > 0)
                {
                    message = queue.Dequeue();
                    numberOfMessagesInQueue--;
                }
                else
                {
                    waitHandle.Reset();
                }
            }

            return numberOfMessagesInQueue;
        }

        /// <summary>
        /// Always allocates an array sized to the queue and drains it completely, so the return
        /// value is always 0. Example: 5 queued gives a 5-element array and returns 0. An empty
        /// queue gives a zero-length array and resets the event, which is why the caller checks
        /// Length.
        /// </summary>
        private int GetMessagesFromQueue(Queue<Message> queue, object syncRoot, ManualResetEvent waitHandle, ref Message[] messages)
        {
            int numberOfMessagesInQueue;

            lock (syncRoot)
            {
                numberOfMessagesInQueue = queue.Count;
                messages = new Message[numberOfMessagesInQueue];

                int index = 0;
                if (numberOfMessagesInQueue > 0)
                {
                    while (numberOfMessagesInQueue > 0)
                    {
                        messages[index++] = queue.Dequeue();
                        numberOfMessagesInQueue--;
                    }
                }
                else
                {
                    waitHandle.Reset();
                }
            }

            return numberOfMessagesInQueue;
        }

        private void UpdateProcessingQueueSizePerformanceCounter(int queueSize)
        {
            performanceCounters.SetPendingIncomingAgentMessages(queueSize);
        }

        private void UpdateResponseQueueSizePerformanceCounter(int queueSize)
        {
            performanceCounters.SetPendingAgentMessagesResponses(queueSize);
        }

        #region IDisposable implementation

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private bool disposed;

        /// <summary>
        /// Repeated calls do nothing after the first. On the finalizer path (disposing false) only
        /// the flag is set, and the events are not touched.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed)
                return;

            disposed = true;

            if (disposing)
            {
                // Let threads run and finish on their own
                processingWaitHandle.Set();
                // Signalling both events wakes any waiting worker so that it rechecks disposed and
                // exits its loop.
                responseWaitHandle.Set();
            }
        }

        #endregion

        /// <summary>
        /// If Dispose was never called, the finalizer sets the disposed flag; the events are not
        /// signalled.
        /// </summary>
        ~JobEngineMessageSubscriber()
        {
            Dispose(false);
        }

        private static readonly Log log = new Log();
    }
}
