// Stands in for the agent management messaging contract's subscriber of message batches.
namespace ValteMex.AgentManagement.Messaging.Contract.Subscriptions
{
    public interface IBatchingMessageSubscriber
    {
        string SubscriberId { get; }

        void ReceiveMessage(Message message);

        void ReceiveMessages(Message[] messages);
    }
}
