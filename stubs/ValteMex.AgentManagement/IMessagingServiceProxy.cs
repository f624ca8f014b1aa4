// Stands in for the agent management messaging client's interface.
using System;
using System.Threading;
using System.Threading.Tasks;
using ValteMex.AgentManagement.Messaging.Contract.Subscriptions;

namespace ValteMex.AgentManagement.Messaging.Contract
{
    public interface IMessagingServiceProxy : IDisposable
    {
        void SendMessage(Message message);

        void SendMessages(Message[] messages);

        /// <summary>
        /// Completes with the response; responses to other messages go to the subscriber.
        /// </summary>
        Task<Message> SendMessageAndWaitForResponse(Message message, IBatchingMessageSubscriber subscriber, CancellationToken cancellationToken);

        IDisposable SubscribeForMessagesWithBatching(IBatchingMessageSubscriber subscriber);
    }
}
