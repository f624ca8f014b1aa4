/*
 * Pairs one outgoing message with the TaskCompletionSource that will receive its reply and the
 * caller's cancellation token, and reports whether the message's Timeout has run out since this
 * object was created.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using ValteMex.Agent.Plugin.Contract;

namespace ValteMex.JobEngine.AgentSupport
{
    internal class PendingMessage
    {
        private readonly DateTime _expirationTime;

        public PendingMessage(Message message, TaskCompletionSource<Message> messageResponse, CancellationToken cancellationToken)
        {
            if (message == null) throw new ArgumentNullException(nameof(message));
            if (messageResponse == null) throw new ArgumentNullException(nameof(messageResponse));

            this.Message = message;
            this.MessageResponse = messageResponse;
            this.CancellationToken = cancellationToken;
            // The expiry time is fixed once, here, as UTC now plus message.Timeout. For example,
            // created at T with a 30-second Timeout, IsExpired turns true only once UTC now is
            // strictly past T+30s.
            _expirationTime = DateTime.UtcNow + message.Timeout;
        }

        public Message Message { get; private set; }

        public bool IsExpired => DateTime.UtcNow > _expirationTime;

        public TaskCompletionSource<Message> MessageResponse { get; private set; }

        public CancellationToken CancellationToken { get; private set; }
    }
}
