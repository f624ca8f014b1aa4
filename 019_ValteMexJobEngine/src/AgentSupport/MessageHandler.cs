/*
 * Receives agent messages from a communication channel, dispatches each request by its message
 * type, and forwards scheduling work to the router's local scheduler. Replies go back over the
 * same channel as a success response, or as an error response when a handler throws. Incoming
 * messages flagged as responses are never dispatched. They are republished through the
 * ResponseReceived event instead. The constructor subscribes to the channel and Dispose
 * unsubscribes. Job credentials in AddJob and UpdateJob are re-encrypted with the router's public
 * key, which is fetched lazily and cached. A hello message starts the router and registers this
 * engine; the job and policy handlers rely on router.LocalScheduler from then on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Xml;
using ValteMex.Agent.Plugin.Contract;
using ValteMex.JobEngine.Diagnostics;
using ValteMex.JobEngine.Routing;
using ValteMex.JobEngine.Throttling;
using ValteMex.Logging;
using ValteMexAgentPluginClient;

namespace ValteMex.JobEngine.AgentSupport
{
    /// <summary>
    /// Serves as the message-to-scheduler bridge and also implements IJobScheduler directly. Every
    /// interface member delegates to router.LocalScheduler, which is read fresh on each call.
    /// </summary>
    internal class MessageHandler : IJobScheduler, IDisposable
    {
        private readonly IAgentServiceCommunication communication;
        private readonly IJobRouterService router;
        private readonly IScheduledJobOriginDAL scheduledJobOriginDal;
        private readonly ILogHelper logHelper;
        /// <summary>
        /// Static, so all instances write through the same logger.
        /// </summary>
        private static readonly Log log = new Log();
        /// <summary>
        /// The five configurable type strings are compared before the fixed string cases in
        /// MessageReceived. If one of them equals a fixed case such as "AddJob", the configured
        /// handler wins.
        /// </summary>
        private readonly string pingMessageType;
        private readonly string shutdownMessageType;
        private readonly string helloMessageType;
        private readonly string setLogLevelMessageType;
        private readonly string collectPluginDiagnosticsMessageType;
        /// <summary>
        /// These extractors turn a raw Message into the string a handler needs. The public
        /// constructor binds them to the matching message wrapper classes.
        /// </summary>
        private readonly Func<Message, string> getPingResponse;
        private readonly Func<Message, string> getAgentIdFromHelloMessage;
        private readonly Func<Message, string> getAmsIdFromHelloMessage;
        private readonly Func<Message, string> getLogLevelFromMessage;
        private readonly Func<Message, string> getCollectPluginDiagnosticsResponse;
        /// <summary>
        /// Maps the agent id from a hello message to the credential handler passed to router.Start.
        /// </summary>
        private readonly Func<string, ICredentialHandler> credentialHandlerProvider;
        /// <summary>
        /// Applied to each incoming ScheduledJob before it is added or updated. It is never null
        /// after construction, because a null argument falls back to ReEncryptCredentialsInJob.
        /// </summary>
        private readonly Action<ScheduledJob> reEncryptCredentialsHandler;
        private readonly ILoggingSupressionChecker loggingSupressionChecker;

        /// <summary>
        /// Starts with an empty delegate, so raising the event needs no null check even when nobody
        /// is subscribed.
        /// </summary>
        public event EventHandler<AgentMessageEventArgs> ResponseReceived = delegate { };

        /// <summary>
        /// Default wiring: message types and extractors come from the message wrapper classes, and
        /// a new LogHelper is created. Null is passed for the re-encrypt handler, so the internal
        /// constructor substitutes ReEncryptCredentialsInJob.
        /// </summary>
        public MessageHandler(IAgentServiceCommunication communication, IJobRouterService router, IScheduledJobOriginDAL scheduledJobOriginDal, IAgentCredentialHandlerFactory agentCredentialHandlerFactory, ILoggingSupressionChecker loggingSupressionChecker) :
            this(
                communication,
                router,
                scheduledJobOriginDal,
                InfraPingMessage.MessageType(),
                ShutdownMessage.MessageType(),
                HelloMessage.MessageType(),
                SetLogLevelMessage.MessageType(),
                CollectPluginDiagnosticsMessage.MessageType(),
                message => InfraPingMessage.From(message).Response(),
                message => HelloMessage.From(message).AgentDeviceId(),
                message => HelloMessage.From(message).AmsDeviceId(),
                GetLogLevelFromMessage,
                message => CollectPluginDiagnosticsMessage.EmptyResponse(),
                agentCredentialHandlerFactory.Create,
                null,
                new LogHelper(),
                loggingSupressionChecker
            )
        { }

        /// <summary>
        /// Lets every message type string, extractor and helper be supplied directly instead of
        /// taken from the wrapper classes.
        /// </summary>
        internal MessageHandler(IAgentServiceCommunication communication, IJobRouterService router,
            IScheduledJobOriginDAL scheduledJobOriginDal,
            string pingMessageType, string shutdownMessageType, string helloMessageType,
            string setLogLevelMessageType, string collectPluginDiagnosticsMessageType,
            Func<Message, string> getPingResponse, Func<Message, string> getAgentIdFromHelloMessage, Func<Message, string> getAmsIdFromHelloMessage,
            Func<Message, string> getLogLevelFromMessage, Func<Message, string> getCollectPluginDiagnosticsResponse,
            Func<string, ICredentialHandler> credentialHandlerProvider,
            Action<ScheduledJob> reEncryptCredentialsHandler,
            ILogHelper logHelper, ILoggingSupressionChecker loggingSupressionChecker)
        {
            this.communication = communication;
            this.router = router;
            this.scheduledJobOriginDal = scheduledJobOriginDal;
            this.pingMessageType = pingMessageType;
            this.shutdownMessageType = shutdownMessageType;
            this.helloMessageType = helloMessageType;
            this.setLogLevelMessageType = setLogLevelMessageType;
            this.collectPluginDiagnosticsMessageType = collectPluginDiagnosticsMessageType;
            this.getPingResponse = getPingResponse;
            this.getAgentIdFromHelloMessage = getAgentIdFromHelloMessage;
            this.getAmsIdFromHelloMessage = getAmsIdFromHelloMessage;
            this.getLogLevelFromMessage = getLogLevelFromMessage;
            this.getCollectPluginDiagnosticsResponse = getCollectPluginDiagnosticsResponse;
            this.credentialHandlerProvider = credentialHandlerProvider;
            this.logHelper = logHelper;

            // The fallback is an instance method, so the default handler encrypts with this
            // instance's cached scheduler key.
            this.reEncryptCredentialsHandler = reEncryptCredentialsHandler ?? ReEncryptCredentialsInJob;
            // From here on the channel holds a delegate to this handler and can call
            // MessageReceived until Dispose removes it.
            this.communication.OnMessageReceived += MessageReceived;
            this.loggingSupressionChecker = loggingSupressionChecker;
        }

        /// <summary>
        /// Entry point for every message from the channel. Responses are raised as events. Requests
        /// go through one dispatch chain, where every handler failure, including an unknown type,
        /// becomes an error response.
        /// </summary>
        public void MessageReceived(object sender, Message message)
        {
            // A response is not processed here. It is handed to ResponseReceived subscribers, and
            // an exception they throw is not caught by this method.
            if (message.IsResponse)
            {
                log.DebugFormat("Received message response: {0}", message);
                ResponseReceived(this, new AgentMessageEventArgs(message));
            }
            else
            {
                log.DebugFormat("Received message: {0}", message);
                try
                {
                    // The configurable types are checked first; only if none matches does the
                    // fixed string switch below run.
                    if (message.MessageType == pingMessageType)
                    {
                        ProcessPingMessage(message);
                    }
                    else if (message.MessageType == shutdownMessageType)
                    {
                        ProcessShutdownMessage(message);
                    }
                    else if (message.MessageType == helloMessageType)
                    {
                        ProcessHelloMessage(message);
                    }
                    else if (message.MessageType == setLogLevelMessageType)
                    {
                        ProcessSetLogLevelMessage(message);
                    }
                    else if (message.MessageType == collectPluginDiagnosticsMessageType)
                    {
                        ProcessCollectPluginDiagnosticsMessage(message);
                    }
                    else
                    {
                        switch (message.MessageType)
                        {
                            case "AddJob":
                                AddJob(message);
                                break;
                            case "RemoveJob":
                                RemoveJob(message);
                                break;
                            case "RemoveJobs":
                                RemoveJobs(message);
                                break;
                            case "UpdateJob":
                                UpdateJob(message);
                                break;
                            case "Clear":
                                Clear(message);
                                break;
                            case "GetPublicKey":
                                GetPublicKey(message);
                                break;
                            case "EnumerateScheduledJobs":
                                EnumerateScheduledJobs(message);
                                break;
                            case "AddExecutionEngine":
                                AddExecutionEngine(message);
                                break;
                            case "RemoveExecutionEngine":
                                RemoveExecutionEngine(message);
                                break;
                            case "EnumerateExecutionEngines":
                                EnumerateExecutionEngines(message);
                                break;
                            case "SuspendExecutionEngine":
                                SuspendExecutionEngine(message);
                                break;
                            case "ResumeExecutionEngine":
                                ResumeExecutionEngine(message);
                                break;
                            case "ExecutionEngineExists":
                                ExecutionEngineExists(message);
                                break;
                            case "AddPolicy":
                                AddPolicy(message);
                                break;
                            case "RemovePolicy":
                                RemovePolicy(message);
                                break;
                            case "UpdatePolicy":
                                UpdatePolicy(message);
                                break;
                            case "EnumeratePolicies":
                                EnumeratePolicies(message);
                                break;
                            case "PolicyExists":
                                PolicyExists(message);
                                break;
                            case "GetJobResultStream":
                                GetJobResultStream(message);
                                break;
                            case "DeleteJobResult":
                                DeleteJobResult(message);
                                break;
                            case "CancelJob":
                                CancelJob(message);
                                break;
                            case "ProcessJobProgress":
                                ProcessJobProgress(message);
                                break;
                            case "UpdateThrottlingData":
                                UpdateThrottlingData(message);
                                break;
                            default:
                                // An unrecognised type is turned into an exception on purpose, so
                                // it reaches the catch below and the sender gets an UnknownError
                                // response rather than silence.
                                throw new InvalidOperationException(String.Format("Unknown message type '{0}' received.", message.MessageType));
                        }
                    }
                }
                catch (Exception e)
                {
                    // Logging is throttled by exception text. If IsErrorEnabled is false, the &&
                    // stops evaluation and IsTimeToLog is never called, so no suppression window
                    // is started. If the same exception text repeats inside the suppression
                    // window, nothing is logged but the error response is still sent.
                    if (log.IsErrorEnabled && loggingSupressionChecker.IsTimeToLog(e.ToString()))
                    {
                        log.Error(string.Format("Error processing incoming message: {0}", message), e);
                        log.WarnFormat("Further error messages will be suppressed for {0}", loggingSupressionChecker.SupressionDuration);
                    }
                    // Sent whether or not the error was logged, so the sender always gets a reply
                    // for a failed request.
                    SendErrorResponse(message, e);
                }
            }
        }

        /// <summary>
        /// Always answers Success. The payload is whatever the configured delegate returns, which
        /// is CollectPluginDiagnosticsMessage.EmptyResponse() under the public constructor.
        /// </summary>
        private void ProcessCollectPluginDiagnosticsMessage(Message message)
        {
            log.InfoFormat("Received CollectPluginDiagnostics message: {0}", message);
            var response = message.GetResponseMessage(MessageResponseStatus.Success, getCollectPluginDiagnosticsResponse(message));
            log.DebugFormat("CollectPluginDiagnostics message is not implemented. Sending response: {0}", response);
            communication.SendMessage(response);
        }

        /// <summary>
        /// Sends no response. The level string comes from the configured extractor, which by
        /// default is GetLogLevelFromMessage.
        /// </summary>
        private void ProcessSetLogLevelMessage(Message message)
        {
            log.InfoFormat("Received SetLogLevel message: {0}", message);
            var level = getLogLevelFromMessage(message);

            // A new plugin store over the relative "plugins" path is built on every SetLogLevel
            // message. Its plugin lookup is replaced by PluginLocator.GetPlugins before logHelper
            // applies the level.
            var pluginStore = new PluginStore("plugins");
            var pluginLocator = new PluginLocator();
            pluginStore.SetCustomPluginLocator(pluginLocator.GetPlugins);
            logHelper.SetLogLevel(pluginStore, level);
        }

        /// <summary>
        /// Sends no direct response to the hello. Instead it sends a separate RegisterAgentEngine
        /// message built with the Ams id taken from the hello message.
        /// </summary>
        private void ProcessHelloMessage(Message message)
        {
            log.InfoFormat("Received HELLO message: {0}", message);
            var agentId = getAgentIdFromHelloMessage(message);
            var amsId = getAmsIdFromHelloMessage(message);
            // The router is started with the agent's credential handler before the registration
            // message goes out, so the router is running when registration is announced.
            router.Start(credentialHandlerProvider(agentId));
            var response = new Message("JobEngine", amsId, "JobEngine", "RegisterAgentEngine", null);
            log.InfoFormat("Registering with poller: {0}", response);
            communication.SendMessage(response);
        }

        /// <summary>
        /// Only tells the router to shut down. The channel subscription stays until Dispose, and no
        /// response is sent.
        /// </summary>
        private void ProcessShutdownMessage(Message message)
        {
            log.InfoFormat("Received SHUTDOWN message: {0}", message);
            router.Shutdown();
        }

        private void ProcessPingMessage(Message message)
        {
            log.InfoFormat("Received PING message: {0}", message);
            SendPingResponse(message);
        }

        /// <summary>
        /// Shorthand for a success response that carries no data and no files.
        /// </summary>
        private void SendValidResponse(Message message)
        {
            SendValidResponse<object>(message);
        }

        /// <summary>
        /// Success responses are built by MessageHelper.CreateValidResponse from the request,
        /// optional data and an optional list of file paths to attach.
        /// </summary>
        private void SendValidResponse<T>(Message message, T responseData = default(T), IEnumerable<string> files = null)
        {
            communication.SendMessage(MessageHelper.CreateValidResponse(message, responseData, files));
        }

        /// <summary>
        /// The exception is serialised by MessageHelper.ExceptionToMessageData and sent with status
        /// UnknownError as the response to the failing request.
        /// </summary>
        private void SendErrorResponse(Message message, Exception ex)
        {
            communication.SendMessage(message.GetResponseMessage(MessageResponseStatus.UnknownError, MessageHelper.ExceptionToMessageData(ex)));
        }

        /// <summary>
        /// The reply text comes from the configured ping extractor. By default that is
        /// InfraPingMessage.From(message).Response().
        /// </summary>
        private void SendPingResponse(Message message)
        {
            var pingResponse = getPingResponse(message);
            log.InfoFormat("Sending PING response: {0}", pingResponse);
            communication.SendMessage(message.GetResponseMessage(MessageResponseStatus.Success, pingResponse));
        }

        /// <summary>
        /// Default re-encrypt handler. A job with no inner Job or no Credential is left unchanged.
        /// A null job itself throws, which MessageReceived turns into an error response.
        /// </summary>
        internal void ReEncryptCredentialsInJob(ScheduledJob job)
        {
            if (job.Job != null && job.Job.Credential != null)
            {
                job.Job.Credential = EncryptCredentials(job.Job.Credential);
            }
        }

        /// <summary>
        /// Cache for the router's public key XML. It is filled on first use and kept for the life
        /// of the handler.
        /// </summary>
        private string schedulerPublicKey;

        /// <summary>
        /// Only a non-empty value is kept. If router.GetPublicKey() returns null or empty, it is
        /// asked again on the next access. This key comes from the router itself, while the public
        /// GetPublicKey method asks router.LocalScheduler.
        /// </summary>
        private string SchedulerPublicKey
        {
            get
            {
                if (String.IsNullOrEmpty(schedulerPublicKey))
                {
                    schedulerPublicKey = router.GetPublicKey();
                }
                return schedulerPublicKey;
            }
        }

        /// <summary>
        /// Each access builds a new RSA provider and loads the cached public key XML into it, so
        /// every encryption gets its own provider instance.
        /// </summary>
        private RSACryptoServiceProvider SchedulerPublicKeyRSA
        {
            get
            {
                var publicKey = new RSACryptoServiceProvider();
                publicKey.FromXmlString(SchedulerPublicKey);
                return publicKey;
            }
        }

        /// <summary>
        /// Null or empty credentials are normalised to Credential.Empty and not encrypted.
        /// Otherwise a new Credential is built from the same data and type with the scheduler's RSA
        /// key.
        /// </summary>
        private Credential EncryptCredentials(Credential creds)
        {
            if (creds == null || creds == Credential.Empty)
                return Credential.Empty;
            return new Credential(creds.Data, creds.CredentialType, SchedulerPublicKeyRSA);
        }

        /// <summary>
        /// Translates the wrapper's enum to the level names passed to logHelper. TRACE maps to
        /// "VERBOSE", not "TRACE". Any value outside the listed cases falls back to "INFO", so an
        /// unexpected enum value quietly sets INFO rather than failing.
        /// </summary>
        private static string GetLogLevelFromMessage(Message message)
        {
            var logLevelValue = SetLogLevelMessage.From(message).LogLevel();
            switch (logLevelValue)
            {
                case SetLogLevelMessage.LogLevel_t.OFF:
                    return "OFF";
                case SetLogLevelMessage.LogLevel_t.DEBUG:
                    return "DEBUG";
                case SetLogLevelMessage.LogLevel_t.INFO:
                    return "INFO";
                case SetLogLevelMessage.LogLevel_t.WARN:
                    return "WARN";
                case SetLogLevelMessage.LogLevel_t.ERROR:
                    return "ERROR";
                case SetLogLevelMessage.LogLevel_t.FATAL:
                    return "FATAL";
                case SetLogLevelMessage.LogLevel_t.TRACE:
                    return "VERBOSE";
                default:
                    return "INFO";
            }
        }

        /// <summary>
        /// Order matters here. Credentials are encrypted before the job reaches the scheduler. The
        /// origin is recorded under the id the scheduler returned. That id is the response payload.
        /// If recording the origin throws, the job stays added while the sender gets an error
        /// response.
        /// </summary>
        private void AddJob(Message message)
        {
            var job = MessageHelper.GetMessageData<ScheduledJob>(message);
            reEncryptCredentialsHandler(job);

            var jobId = AddJob(job);
            // Links the new job id to the endpoint that sent the request.
            scheduledJobOriginDal.RegisterJobOrigin(jobId, message.SourceEndpointId);
            SendValidResponse(message, jobId);
        }

        /// <summary>
        /// The job is removed from the scheduler before its origin record. A failure in the
        /// scheduler call therefore leaves the origin record in place.
        /// </summary>
        private void RemoveJob(Message message)
        {
            var jobId = MessageHelper.GetMessageData<Guid>(message);
            RemoveJob(jobId);
            scheduledJobOriginDal.RemoveJobOrigin(jobId);
            SendValidResponse(message);
        }

        /// <summary>
        /// Same order as RemoveJob, applied to the whole id array in one call each.
        /// </summary>
        private void RemoveJobs(Message message)
        {
            var jobIds = MessageHelper.GetMessageData<Guid[]>(message);
            RemoveJobs(jobIds);
            scheduledJobOriginDal.RemoveJobsOrigin(jobIds);
            SendValidResponse(message);
        }

        /// <summary>
        /// The incoming job's credentials are re-encrypted before the update, as in AddJob. The
        /// job's origin record is not touched.
        /// </summary>
        private void UpdateJob(Message message)
        {
            var data = MessageHelper.GetMessageData<MethodParameters.UpdateJobParameters>(message);
            reEncryptCredentialsHandler(data.Job);
            UpdateJob(data.JobId, data.Job, data.ExecuteImmediately);
            SendValidResponse(message);
        }

        /// <summary>
        /// The payload is a product namespace string passed straight to the scheduler's Clear.
        /// </summary>
        private void Clear(Message message)
        {
            var productNamespace = MessageHelper.GetMessageData<string>(message);
            Clear(productNamespace);
            SendValidResponse(message);
        }

        /// <summary>
        /// Replies with the local scheduler's key. This is a separate call from the cached
        /// SchedulerPublicKey used for encryption.
        /// </summary>
        private void GetPublicKey(Message message)
        {
            var publicKey = GetPublicKey();
            SendValidResponse(message, publicKey);
        }

        private void EnumerateScheduledJobs(Message message)
        {
            var scheduledJobInfos = EnumerateScheduledJobs();
            SendValidResponse(message, scheduledJobInfos);
        }

        /// <summary>
        /// The payload bundles the engine URI and whether it starts enabled.
        /// </summary>
        private void AddExecutionEngine(Message message)
        {
            var data = MessageHelper.GetMessageData<MethodParameters.AddExecutionEngineParameters>(message);
            AddExecutionEngine(data.ExecutionEngineUri, data.Enabled);
            SendValidResponse(message);
        }

        private void RemoveExecutionEngine(Message message)
        {
            var executionEngineUri = MessageHelper.GetMessageData<Uri>(message);
            RemoveExecutionEngine(executionEngineUri);
            SendValidResponse(message);
        }

        private void EnumerateExecutionEngines(Message message)
        {
            var executionEngines = EnumerateExecutionEngines();
            SendValidResponse(message, executionEngines);
        }

        private void SuspendExecutionEngine(Message message)
        {
            var executionEngineUri = MessageHelper.GetMessageData<Uri>(message);
            SuspendExecutionEngine(executionEngineUri);
            SendValidResponse(message);
        }

        private void ResumeExecutionEngine(Message message)
        {
            var executionEngineUri = MessageHelper.GetMessageData<Uri>(message);
            ResumeExecutionEngine(executionEngineUri);
            SendValidResponse(message);
        }

        /// <summary>
        /// The boolean result is the response payload, so the sender learns existence without an
        /// error.
        /// </summary>
        private void ExecutionEngineExists(Message message)
        {
            var executionEngineUri = MessageHelper.GetMessageData<Uri>(message);
            var exists = ExecutionEngineExists(executionEngineUri);
            SendValidResponse(message, exists);
        }

        /// <summary>
        /// The payload string is read from message.MessageData, not from the message itself, and
        /// parsed as XML. Malformed XML throws and becomes an error response. Only the document's
        /// root element is handed to the scheduler.
        /// </summary>
        private void AddPolicy(Message message)
        {
            var policy = new XmlDocument();
            policy.LoadXml(MessageHelper.GetMessageData<string>(message.MessageData));
            AddPolicy(policy.DocumentElement);
            SendValidResponse(message);
        }

        private void RemovePolicy(Message message)
        {
            var policyId = MessageHelper.GetMessageData<string>(message);
            RemovePolicy(policyId);
            SendValidResponse(message);
        }

        /// <summary>
        /// Parsed the same way as AddPolicy; only the root element reaches the scheduler's
        /// UpdatePolicy.
        /// </summary>
        private void UpdatePolicy(Message message)
        {
            var policy = new XmlDocument();
            policy.LoadXml(MessageHelper.GetMessageData<string>(message.MessageData));
            UpdatePolicy(policy.DocumentElement);
            SendValidResponse(message);
        }

        private void EnumeratePolicies(Message message)
        {
            var policies = EnumeratePolicies();
            SendValidResponse(message, policies);
        }

        private void PolicyExists(Message message)
        {
            var policyId = MessageHelper.GetMessageData<string>(message);
            var exists = PolicyExists(policyId);
            SendValidResponse(message, exists);
        }

        /// <summary>
        /// The result is delivered as a file attachment rather than inline data.
        /// Path.GetTempFileName already creates an empty file, which FileMode.OpenOrCreate then
        /// opens for writing. This handler uses the one-argument scheduler call, unlike the public
        /// method, which takes a stream name.
        /// </summary>
        private void GetJobResultStream(Message message)
        {
            var jobId = MessageHelper.GetMessageData<Guid>(message);
            string tmpFile = Path.GetTempFileName();
            using (var source = router.LocalScheduler.GetJobResultStream(jobId))
            using (var destination = new FileStream(tmpFile, FileMode.OpenOrCreate, FileAccess.Write))
            {
                // Both using blocks end before the response is sent, so the copy is flushed and
                // the file is closed when its path is attached. The temporary file is not deleted
                // here.
                source.CopyTo(destination);
            }

            SendValidResponse<object>(message, null, new[] {tmpFile});
        }

        private void DeleteJobResult(Message message)
        {
            var jobId = MessageHelper.GetMessageData<Guid>(message);
            DeleteJobResult(jobId);
            SendValidResponse(message);
        }

        private void CancelJob(Message message)
        {
            var jobId = MessageHelper.GetMessageData<Guid>(message);
            CancelJob(jobId);
            SendValidResponse(message);
        }

        private void ProcessJobProgress(Message message)
        {
            var data = MessageHelper.GetMessageData<MethodParameters.ProcessJobProgressParameters>(message);
            ProcessJobProgress(data.NotificationUri, data.JobId, data.State, data.Progress);
            SendValidResponse(message);
        }

        /// <summary>
        /// Unlike the other job handlers, this one sends no success response; only a thrown
        /// exception produces a reply.
        /// </summary>
        private void UpdateThrottlingData(Message message)
        {
            var data = MessageHelper.GetMessageData<MethodParameters.UpdateThrottlingDataParameters>(message);
            // The scaling factors and both job weights are wrapped in a ThrottleData before
            // reaching the scheduler.
            UpdateThrottlingData(new ThrottleData(data.ScalingFactors, data.TotalJobWeight, data.TotalJobWeightRaw));
        }

        #region IJobScheduler Members

        /// <summary>
        /// Returns the id assigned by the local scheduler. The message-based AddJob uses it to
        /// register the job's origin.
        /// </summary>
        public Guid AddJob(ScheduledJob jobConfiguration)
        {
            return router.LocalScheduler.AddJob(jobConfiguration);
        }

        public void RemoveJob(Guid jobId)
        {
            router.LocalScheduler.RemoveJob(jobId);
        }

        public void RemoveJobs(Guid[] jobIds)
        {
            router.LocalScheduler.RemoveJobs(jobIds);
        }

        public void UpdateJob(Guid jobId, ScheduledJob job, bool executeImmediately)
        {
            router.LocalScheduler.UpdateJob(jobId, job, executeImmediately);
        }

        public void Clear(string productNamespace)
        {
            router.LocalScheduler.Clear(productNamespace);
        }

        public string GetPublicKey()
        {
            return router.LocalScheduler.GetPublicKey();
        }

        public ScheduledJobInfo[] EnumerateScheduledJobs()
        {
            return router.LocalScheduler.EnumerateScheduledJobs();
        }

        public void AddExecutionEngine(Uri executionEngineUri, bool enabled)
        {
            router.LocalScheduler.AddExecutionEngine(executionEngineUri, enabled);
        }

        public void RemoveExecutionEngine(Uri executionEngineUri)
        {
            router.LocalScheduler.RemoveExecutionEngine(executionEngineUri);
        }

        public IList<ExecutionEngineInfo> EnumerateExecutionEngines()
        {
            return router.LocalScheduler.EnumerateExecutionEngines();
        }

        public void SuspendExecutionEngine(Uri executionEngineUri)
        {
            router.LocalScheduler.SuspendExecutionEngine(executionEngineUri);
        }

        public void ResumeExecutionEngine(Uri executionEngineUri)
        {
            router.LocalScheduler.ResumeExecutionEngine(executionEngineUri);
        }

        public bool ExecutionEngineExists(Uri executionEngineUri)
        {
            return router.LocalScheduler.ExecutionEngineExists(executionEngineUri);
        }

        public void AddPolicy(XmlElement policy)
        {
            router.LocalScheduler.AddPolicy(policy);
        }

        public void RemovePolicy(string policyId)
        {
            router.LocalScheduler.RemovePolicy(policyId);
        }

        public void UpdatePolicy(XmlElement policy)
        {
            router.LocalScheduler.UpdatePolicy(policy);
        }

        public IList<XmlElement> EnumeratePolicies()
        {
            return router.LocalScheduler.EnumeratePolicies();
        }

        public bool PolicyExists(string policyId)
        {
            return router.LocalScheduler.PolicyExists(policyId);
        }

        /// <summary>
        /// Public form that takes a stream name. The message handler above calls the scheduler's
        /// one-argument overload instead.
        /// </summary>
        public Stream GetJobResultStream(Guid jobId, string streamName)
        {
            return router.LocalScheduler.GetJobResultStream(jobId, streamName);
        }

        public void DeleteJobResult(Guid jobId)
        {
            router.LocalScheduler.DeleteJobResult(jobId);
        }

        public void CancelJob(Guid jobId)
        {
            router.LocalScheduler.CancelJob(jobId);
        }

        public void ProcessJobProgress(Uri notificationUri, Guid jobId, string state, string progress)
        {
            router.LocalScheduler.ProcessJobProgress(notificationUri, jobId, state, progress);
        }

        /// <summary>
        /// Private, so it is not reachable through the public IJobScheduler surface; only the
        /// UpdateThrottlingData message calls it.
        /// </summary>
        private void UpdateThrottlingData(ThrottleData data)
        {
            router.LocalScheduler.UpdateThrottlingData(data);
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Standard dispose pattern. Suppressing finalization after the explicit call keeps the
        /// finalizer from running Dispose(false) later.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Guards Dispose so the unsubscribe happens at most once.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Disposing only detaches MessageReceived from the channel. It does not branch on the
        /// disposing flag, so the finalizer path also touches the communication object. The router
        /// and the channel themselves are left running.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;
            if (communication != null)
            {
                communication.OnMessageReceived -= MessageReceived;
            }
            disposed = true;
        }

        /// <summary>
        /// Calls Dispose(false) when the object is finalized without an explicit Dispose.
        /// </summary>
        ~MessageHandler()
        {
            Dispose(false);
        }

        #endregion
    }
}
