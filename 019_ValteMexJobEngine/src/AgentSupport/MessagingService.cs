/*
 * Links the local job router to agents through a messaging proxy. The proxy is created in the
 * constructor; if that fails, it is created later, under a lock, on first use. Messages go out
 * either fire-and-forget or as request/response, where the response status becomes a task result
 * or an exception. Start builds the subscriber from the creator delegate and subscribes it to the
 * proxy, and the same subscriber is passed to the proxy when a send waits for its response. Stop
 * tears down the subscription, the subscriber and the proxy in that order, and Dispose runs Stop
 * once.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using ValteMex.AgentManagement.Messaging.Contract;
using ValteMex.AgentManagement.Messaging.Contract.Exceptions;
using ValteMex.JobEngine.Routing;
using ValteMex.Logging;

namespace ValteMex.JobEngine.AgentSupport
{
    internal class MessagingService : IMessagingService
    {
        private static readonly Log log = new Log();

        /// <summary>
        /// Set only by Dispose(bool). Once true, Start does nothing and response-waiting sends
        /// throw ObjectDisposedException; SendMessageAsync does not check it.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Taken from settings in the constructor and used only when Start calls the subscriber
        /// creator.
        /// </summary>
        private readonly int numberOfMessageProcessingThreads;

        private readonly MessageSubscriberCreator messageSubscriberCreator;

        private readonly IRouterTrackingStoreCache jobTrackingStore;

        private readonly IJobRouterEngine localRouter;

        /// <summary>
        /// Null when construction failed to connect or after Stop; GetConnectedProxy fills it again
        /// under proxyLock.
        /// </summary>
        private IMessagingServiceProxy messagingServiceProxy;
        /// <summary>
        /// Null before Start and after Stop; otherwise it is the object handed to the proxy both
        /// for subscribing and for waiting on responses.
        /// </summary>
        private IJobEngineMessageSubscriber messageSubscriber;
        
        /// <summary>
        /// Returned by SubscribeForMessagesWithBatching; disposing it ends the subscription, which
        /// Stop does before disposing the subscriber.
        /// </summary>
        private IDisposable subscriptionContext;

        /// <summary>
        /// Called once in the constructor and again by GetConnectedProxy whenever
        /// messagingServiceProxy is null.
        /// </summary>
        private readonly Func<IMessagingServiceProxy> messagingServiceProxyFactory;
        private readonly object proxyLock = new object();

        /// <summary>
        /// Used for every message except "GetJobResultStream", which gets
        /// DefaultGetResultsMessageTimeout instead.
        /// </summary>
        private readonly TimeSpan DefaultMessageTimeout;
        private readonly TimeSpan DefaultGetResultsMessageTimeout;

        /// <summary>
        /// Decouples subscriber construction from this class; the public constructor binds it to
        /// JobEngineMessageSubscriber with the settings captured in the lambda.
        /// </summary>
        public delegate IJobEngineMessageSubscriber MessageSubscriberCreator(IJobRouterEngine router, IMessagingServiceProxy proxy, int numberOfProcessingThreads, IRouterTrackingStoreCache jobTrackingStore);
        
        /// <summary>
        /// Passes a null factory, so the internal constructor falls back to creating a
        /// MessagingServiceProxy directly.
        /// </summary>
        public MessagingService(IJobRouterEngine localRouter, IRouterTrackingStoreCache jobTrackingStore, IAgentSupportSettings agentSupportSettings) : this(localRouter, null,
            (r, p, n, t) => new JobEngineMessageSubscriber(r, p, n, t, agentSupportSettings),
             jobTrackingStore, agentSupportSettings)
        {
        }
        
        /// <summary>
        /// Starts unsignalled and is set by Stop; this class never resets it, so after the first
        /// Stop it stays set.
        /// </summary>
        readonly ManualResetEvent reconnectionStopEvent = new ManualResetEvent(false);

        /// <summary>
        /// The proxy factory is the only optional argument; every other argument must be non-null
        /// or an ArgumentNullException is thrown before any field is assigned.
        /// </summary>
        internal MessagingService(IJobRouterEngine localRouter, Func<IMessagingServiceProxy> messagingServiceProxyFactory,
            MessageSubscriberCreator messageSubscriberCreator, IRouterTrackingStoreCache jobTrackingStore, IAgentSupportSettings agentSupportSettings)
        {
            if (localRouter == null) throw new ArgumentNullException(nameof(localRouter));
            if (messageSubscriberCreator == null) throw new ArgumentNullException(nameof(messageSubscriberCreator));
            if (jobTrackingStore == null) throw new ArgumentNullException(nameof(jobTrackingStore));
            if (agentSupportSettings == null) throw new ArgumentNullException(nameof(agentSupportSettings));

            this.localRouter = localRouter;
            this.numberOfMessageProcessingThreads = agentSupportSettings.NumberOfMessageProcessingThreads;
            this.messageSubscriberCreator = messageSubscriberCreator;
            this.jobTrackingStore = jobTrackingStore;
            this.DefaultGetResultsMessageTimeout = agentSupportSettings.AgentGetResultsMessageTimeout;
            this.DefaultMessageTimeout = agentSupportSettings.AgentMessageTimeout;
            this.messagingServiceProxyFactory = messagingServiceProxyFactory ?? (() => new MessagingServiceProxy());

            try
            {
                log.DebugFormat("Connecting to messaging service for agent communication");
                // If the proxy cannot be created, the error is only logged and construction still
                // completes, leaving messagingServiceProxy null until a later use creates it.
                this.messagingServiceProxy = this.messagingServiceProxyFactory();
            }
            catch (Exception ex)
            {
                log.Error("Error connecting to messaging service: " + ex.Message);
                log.Error("Agent communication will not work untill connection is established.");
            }
        }
        internal IJobRouterEngine LocalRouter { get { return localRouter; } }

        /// <summary>
        /// The lock means at most one thread runs the factory at a time and others reuse the
        /// result. On a factory failure the field stays null, so the next call tries again, and the
        /// caller gets JobEngineCommunicationException instead of the original error.
        /// </summary>
        private IMessagingServiceProxy GetConnectedProxy()
        {
            lock (proxyLock)
            {
                if (messagingServiceProxy == null)
                {
                    try
                    {
                        messagingServiceProxy = messagingServiceProxyFactory();
                    }
                    catch (Exception ex)
                    {
                        log.Error("Error connecting to messaging service: " + ex.Message);
                        throw new JobEngineCommunicationException("Unable to connect to local messaging service for agent communication.");
                    }
                }
                return messagingServiceProxy;
            }
        }

        #region IJobRouterAgentProxy methods

        /// <summary>
        /// The send happens synchronously on the calling thread and the returned task is already
        /// completed. Errors surface as thrown exceptions, not as a faulted task. A
        /// JobEngineCommunicationException from GetConnectedProxy passes through unchanged.
        /// </summary>
        public Task SendMessageAsync<TData>(string endpointAddress, string messageType, TData messageData, bool ignoreFailuresAndTimeouts)
        {
            try
            {
                var msg = MessageHelper.CreateMessage(endpointAddress, messageType, messageData, DefaultMessageTimeout);
                // Inverted on purpose: callers who ignore failures do not ask the far side to send
                // a failure response.
                msg.GenerateResponseInCaseOfFailure = !ignoreFailuresAndTimeouts;
                log.DebugFormat("Sending message: {0}", msg);
                GetConnectedProxy().SendMessage(msg);
                return JobEngineTaskExtensions.GetCompleted();
            }
            catch (MessagingServiceProxyConnectionException)
            {
                throw new JobEngineCommunicationException("Unable to connect to local messaging service for agent communication.");
            }
        }

        /// <summary>
        /// Reuses the response path with object as the response type and drops the data, so the
        /// task completes once any Ok response arrives. The catch only sees exceptions thrown
        /// before a task is returned.
        /// </summary>
        public Task SendMessageAndWaitForConfirmationAsync<TData>(string endpointAddress, string messageType, TData messageData)
        {
            try
            {
                return SendMessageAndGetResponseAsync<TData, object>(endpointAddress, messageType, messageData);
            }
            catch (MessagingServiceProxyConnectionException)
            {
                throw new JobEngineCommunicationException("Unable to connect to local messaging service for agent communication.");
            }
        }

        /// <summary>
        /// Sends null as the payload, typed as object.
        /// </summary>
        public Task<TResponse> SendMessageAndGetResponseAsync<TResponse>(string endpointAddress, string messageType)
        {
            return SendMessageAndGetResponseAsync<object, TResponse>(endpointAddress, messageType, null);
        }

        /// <summary>
        /// Adapts the Message task into a typed result by deserializing MessageData with
        /// GetMessageData&lt;TResponse&gt;. TaskScheduler.Default keeps the continuation off
        /// whatever scheduler is current at the call.
        /// </summary>
        public Task<TResponse> SendMessageAndGetResponseAsync<TData, TResponse>(string endpointAddress, string messageType, TData messageData)
        {
            var task = new TaskCompletionSource<TResponse>();
            var executedTask = SendMessageAndGetResponseMessageAsync(endpointAddress, messageType, messageData);
            executedTask.ContinueWith(a =>
            {
                if (executedTask.IsFaulted)
                {
                    // Forwarding InnerExceptions means awaiting callers see the original
                    // exceptions, not a nested AggregateException.
                    task.TrySetException(executedTask.Exception.InnerExceptions);
                }
                else if (executedTask.IsCanceled)
                {
                    task.TrySetCanceled();
                }
                else
                {
                    task.TrySetResult(executedTask.Result.GetMessageData<TResponse>());
                }
            }, CancellationToken.None, TaskContinuationOptions.None, TaskScheduler.Default);

            return task.Task;
        }

        /// <summary>
        /// Serializes the payload once with ToMessageData. It then hands the pending task to
        /// BackwardCompatibilityHandler together with the original arguments, ProcessFinishedTask
        /// and the internal sender as delegates.
        /// </summary>
        public Task<Message> SendMessageAndGetResponseMessageAsync<TData>(string endpointAddress, string messageType, TData messageData)
        {
            var resultantTask = SendMessageAndGetResponseMessageAsyncInternal(endpointAddress, messageType, messageData.ToMessageData());
            return BackwardCompatibilityHandler.HandleMessageResponseFromJobEngine_2_9_OrOlder(resultantTask, log, endpointAddress, messageType, messageData, ProcessFinishedTask, SendMessageAndGetResponseMessageAsyncInternal);
        }

        private Task<Message> SendMessageAndGetResponseMessageAsyncInternal(string endpointAddress, string messageType, string messageData)
        {
            // Checked before any proxy access, so a disposed service fails fast even when a proxy
            // is still cached.
            if (disposed) throw new ObjectDisposedException("JobRouterAgentProxy");

            try
            {
                // For example, messageType "GetJobResultStream" uses AgentGetResultsMessageTimeout
                // from settings; "Ping" or any other type uses AgentMessageTimeout.
                var msgTimeout = (messageType == "GetJobResultStream") ? DefaultGetResultsMessageTimeout : DefaultMessageTimeout;
                var msg = MessageHelper.CreateMessageWithCustomSerializedData(endpointAddress, messageType, messageData, msgTimeout);
                log.DebugFormat("Sending message: {0}", msg);

                var tcs = new TaskCompletionSource<Message>();

                var cancellationTokenSource = new CancellationTokenSource();
                var completionTask = GetConnectedProxy().SendMessageAndWaitForResponse(msg, messageSubscriber, cancellationTokenSource.Token);
                // The caller never sees completionTask; ProcessFinishedTask translates its outcome
                // into tcs, so a Timeout or error status becomes a faulted task.
                completionTask.ContinueWith(finishedTask => ProcessFinishedTask(finishedTask, tcs, endpointAddress, messageType));

                return tcs.Task;
            }
            catch (AggregateException ex)
            {
                if (ex.InnerException is MessagingServiceProxyConnectionException)
                {
                    throw new JobEngineCommunicationException("Unable to connect to local messaging service for agent communication.");
                }
                throw ex.InnerException;
            }
            catch (MessagingServiceProxyConnectionException)
            {
                throw new JobEngineCommunicationException("Unable to connect to local messaging service for agent communication.");
            }
        }
        
        /// <summary>
        /// Faulted and cancelled outcomes pass straight through; only a completed send has its
        /// response status inspected.
        /// </summary>
        private void ProcessFinishedTask(Task<Message> finishedTask, TaskCompletionSource<Message> taskCompletionSource, string endpointAddress, string messageType)
        {
            if (finishedTask.IsFaulted)
            {
                taskCompletionSource.SetException(finishedTask.Exception.InnerExceptions);
            }
            else if (finishedTask.IsCanceled)
            {
                taskCompletionSource.SetCanceled();
            }
            else
            {
                ProcessSuccessfulTask(finishedTask, taskCompletionSource, endpointAddress, messageType);
            }
        }

        /// <summary>
        /// Ok yields the response message. Timeout becomes a communication exception naming the
        /// endpoint, message type and DefaultMessageTimeout. Every other status is treated as a
        /// failure.
        /// </summary>
        private void ProcessSuccessfulTask(Task<Message> finishedTask, TaskCompletionSource<Message> taskCompletionSource, string endpointAddress, string messageType)
        {
            switch (finishedTask.Result.ResponseStatus)
            {
                case MessageResponseStatus.Timeout:
                    taskCompletionSource.SetException(new JobEngineCommunicationException(string.Format("Unable to communicate with agent JobEngine on endpoint {0}. Response to message '{1}' was not received in '{2}'.", 
                                                                                                        endpointAddress, messageType, DefaultMessageTimeout)));
                    break;
                case MessageResponseStatus.Ok:
                    taskCompletionSource.SetResult(finishedTask.Result);
                    break;
                default:
                    ProcessFailedMessageResponse(finishedTask, taskCompletionSource, endpointAddress, messageType);
                    break;
            }
        }

        /// <summary>
        /// Prefers an exception carried in the response data. Without one, it builds a generic
        /// error that includes the status and the raw MessageData text.
        /// </summary>
        private static void ProcessFailedMessageResponse(Task<Message> finishedTask, TaskCompletionSource<Message> taskCompletionSource, string endpointAddress, string messageType)
        {
            var exception = finishedTask.Result.GetExceptionFromMessageData();
            if (exception != null)
            {
                taskCompletionSource.SetException(exception);
            }
            else
            {
                taskCompletionSource.SetException(new JobEngineCommunicationException(string.Format("Error getting valid response for message '{0}' from endpoint '{1}'. Response status: {2}, Error: {3}",
                                                                                                    messageType, endpointAddress, finishedTask.Result.ResponseStatus, finishedTask.Result.MessageData)));
            }
        }

        #endregion //IJobRouterAgentProxy methods

        /// <summary>
        /// The proxy is fetched first because the subscriber is built around it. Failures are only
        /// logged: if the creator throws, messageSubscriber stays null; if subscribing throws,
        /// messageSubscriber is set but subscriptionContext stays null.
        /// </summary>
        public void Start()
        {
            if (disposed) return;

            try
            {
                log.DebugFormat("Subscribing for messages from agents");
                var proxy = GetConnectedProxy();
                messageSubscriber = messageSubscriberCreator(localRouter, proxy, numberOfMessageProcessingThreads, jobTrackingStore);
                subscriptionContext = proxy.SubscribeForMessagesWithBatching(messageSubscriber);
            }
            catch (Exception ex)
            {
                log.Error("Error subscribing for messages from agents: " + ex.Message);
            }
        }

        /// <summary>
        /// Each field is nulled after disposal, so a second Stop skips it. Stop does not set
        /// disposed, so later sends recreate the proxy through GetConnectedProxy, and Start can
        /// subscribe again.
        /// </summary>
        public void Stop()
        {
            reconnectionStopEvent.Set();

            if (subscriptionContext != null)
            {
                subscriptionContext.Dispose();
                subscriptionContext = null;
            }

            if (messageSubscriber != null)
            {
                messageSubscriber.Dispose();
                messageSubscriber = null;
            }

            if (messagingServiceProxy != null)
            {
                messagingServiceProxy.Dispose();
                messagingServiceProxy = null;
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Suppressing finalization is safe here because Dispose(true) has already stopped
        /// everything the finalizer would otherwise visit.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Runs Dispose(false), which only marks the instance disposed and touches no managed
        /// objects.
        /// </summary>
        ~MessagingService()
        {
            Dispose(false);
        }

        /// <summary>
        /// The guard makes repeated calls harmless; Stop runs only on the explicit Dispose path.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                Stop();
            }

            disposed = true;
        }

        #endregion

    }
}
