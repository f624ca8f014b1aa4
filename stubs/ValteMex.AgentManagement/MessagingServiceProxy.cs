// Stands in for the agent management messaging client. The agent management messaging service
// is not part of this product and is not rebuilt, so connecting to it always fails the way it
// does while that service is stopped.
using System;
using System.Threading;
using System.Threading.Tasks;
using ValteMex.AgentManagement.Messaging.Contract.Exceptions;
using ValteMex.AgentManagement.Messaging.Contract.Subscriptions;

namespace ValteMex.AgentManagement.Messaging.Contract
{
    public class MessagingServiceProxy : IMessagingServiceProxy
    {
        public MessagingServiceProxy()
        {
            throw NotConnected();
        }

        public void SendMessage(Message message)
        {
            throw NotConnected();
        }

        public void SendMessages(Message[] messages)
        {
            throw NotConnected();
        }

        public Task<Message> SendMessageAndWaitForResponse(Message message, IBatchingMessageSubscriber subscriber, CancellationToken cancellationToken)
        {
            throw NotConnected();
        }

        public IDisposable SubscribeForMessagesWithBatching(IBatchingMessageSubscriber subscriber)
        {
            throw NotConnected();
        }

        public void Dispose()
        {
        }

        private static Exception NotConnected()
        {
            return new MessagingServiceProxyConnectionException("The agent management messaging service is not available.");
        }
    }
}
