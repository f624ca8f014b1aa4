/*
 * Connects the job engine to the agent channel and pairs the requests it sends with their
 * responses. Run creates the message handler, subscribes to its responses, then opens the channel
 * and blocks until the channel closes. Each outgoing request goes into a shared dictionary keyed
 * by message id before it is sent. Its task completes when a matching response removes the entry,
 * or fails when a one-second timer finds the entry expired or cancelled. Every access to the
 * dictionary locks it, and tasks are completed outside the lock. Dispose stops the timer and
 * detaches from the handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ValteMex.Agent.Plugin.Contract;
using ValteMex.JobEngine.Diagnostics;
using ValteMex.JobEngine.Routing;
using ValteMex.Logging;

namespace ValteMex.JobEngine.AgentSupport
{
    /// <summary>
    /// Runs the job engine as an agent plug-in: incoming messages go to the message handler, and
    /// messages the engine sends to its pollers are matched with their responses.
    /// </summary>
    public class AgentCommunicationHandler : IDisposable
    {
        private static readonly Log log = new Log();

        private readonly CommunicationSettings settings;
        private readonly IAgentServiceCommunication communication;
        private readonly IScheduledJobOriginDAL scheduledJobOriginDal;
        private readonly IAgentCredentialHandlerFactory agentCredentialHandlerFactory;
        private readonly ILoggingSupressionChecker loggingSupressionChecker;
        /// <summary>
        /// Requests waiting for a response, keyed by MessageId. The send path, the response handler
        /// and the timer thread all use it, so each access locks this dictionary.
        /// </summary>
        private readonly Dictionary<Guid, PendingMessage> pendingMessages = new Dictionary<Guid, PendingMessage>();
        /// <summary>
        /// Fires every second and fails the tasks of entries that have expired or been cancelled.
        /// </summary>
        private readonly Timer expirationTimer;
        private MessageHandler messageHandler;

        public AgentCommunicationHandler(CommunicationSettings settings, IAgentServiceCommunication communication,
            IScheduledJobOriginDAL scheduledJobOriginDal, IAgentCredentialHandlerFactory agentCredentialHandlerFactory,
            ILoggingSupressionChecker loggingSupressionChecker)
        {
            this.settings = settings ?? throw new ArgumentNullException(nameof(settings));
            this.communication = communication ?? throw new ArgumentNullException(nameof(communication));
            this.scheduledJobOriginDal = scheduledJobOriginDal ?? throw new ArgumentNullException(nameof(scheduledJobOriginDal));
            this.agentCredentialHandlerFactory = agentCredentialHandlerFactory ?? throw new ArgumentNullException(nameof(agentCredentialHandlerFactory));
            this.loggingSupressionChecker = loggingSupressionChecker ?? throw new ArgumentNullException(nameof(loggingSupressionChecker));
            // The timer starts here rather than in Run, so expiry checks run from construction on,
            // whether or not Run has been called.
            expirationTimer = new Timer(ExpirePendingMessages, null, TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(1));
        }

        /// <summary>
        /// Connects to the agent and serves its messages until the agent closes the channel.
        /// </summary>
        public void Run(IJobRouterService router)
        {
            if (router == null) throw new ArgumentNullException(nameof(router));

            // The handler subscribes before the channel opens, so the agent's first message is not
            // missed.
            messageHandler = new MessageHandler(communication, router, scheduledJobOriginDal, agentCredentialHandlerFactory, loggingSupressionChecker);
            messageHandler.ResponseReceived += OnResponseReceived;

            log.InfoFormat("Connecting to agent endpoint {0} as {1}", settings.Endpoint, settings.ClientId);
            communication.Initialize(settings);
            // Blocks the calling thread until the channel closes; the log line below marks that
            // point.
            communication.Wait();
            log.Info("Agent communication channel closed");
        }

        /// <summary>
        /// The task completes with the response, or fails when none arrives within the message's
        /// timeout.
        /// </summary>
        public Task<Message> SendMessageAndWaitForResponse(Message message)
        {
            if (message == null) throw new ArgumentNullException(nameof(message));

            var response = new TaskCompletionSource<Message>();
            lock (pendingMessages)
            {
                // The entry is stored before the send, so a response that arrives at once still
                // finds it. Reusing a MessageId replaces the earlier entry. With
                // CancellationToken.None, only IsExpired can make the timer remove this entry.
                pendingMessages[message.MessageId] = new PendingMessage(message, response, CancellationToken.None);
            }
            communication.SendMessage(message);
            return response.Task;
        }

        private void OnResponseReceived(object sender, AgentMessageEventArgs e)
        {
            PendingMessage pending;
            lock (pendingMessages)
            {
                // Responses are matched by ResponseToMessageId. A response that arrives after the
                // timer has already removed the entry and failed its task ends up here and is only
                // logged.
                if (!pendingMessages.TryGetValue(e.Message.ResponseToMessageId, out pending))
                {
                    log.WarnFormat("Received response to unknown or expired message: {0}", e.Message);
                    return;
                }
                // Removing the entry inside the lock means only one of the response path and the
                // timer can take it. The task is then completed outside the lock, so its
                // continuations do not run while the lock is held.
                pendingMessages.Remove(e.Message.ResponseToMessageId);
            }
            pending.MessageResponse.TrySetResult(e.Message);
        }

        private void ExpirePendingMessages(object state)
        {
            List<PendingMessage> expired;
            lock (pendingMessages)
            {
                // ToList takes a snapshot, because removing keys while enumerating Values would
                // throw.
                expired = pendingMessages.Values.Where(n => n.IsExpired || n.CancellationToken.IsCancellationRequested).ToList();
                expired.ForEach(n => pendingMessages.Remove(n.Message.MessageId));
            }

            foreach (var pending in expired)
            {
                // The timeout in the text is the message's own Timeout value, and the task faults
                // with JobEngineCommunicationException.
                pending.MessageResponse.TrySetException(new JobEngineCommunicationException(
                    string.Format("Response to message '{0}' was not received in '{1}'.", pending.Message.MessageType, pending.Message.Timeout)));
            }
        }

        public void Dispose()
        {
            // The timer is disposed first, so no further expiry callbacks start once the handler
            // is detached.
            expirationTimer.Dispose();
            if (messageHandler != null)
            {
                messageHandler.ResponseReceived -= OnResponseReceived;
                messageHandler.Dispose();
                messageHandler = null;
            }
        }
    }
}
