using System;

namespace ValteMex.Agent.Plugin.Contract
{
    /// <summary>
    /// This interface represents the messaging service for the agent.
    /// </summary>
    public interface IMessagingService
    {
        /// <summary>
        /// This event is fired when a message is received when in the polling loop and
        /// there are unread messages waiting. The event fires from a polling loop started
        /// with a background thread.
        /// </summary>
        event EventHandler<Message> OnMessageReceived;

        /// <summary>
        /// This event is fired when a message delivery fails. The event fires from a polling loop started with a
        /// background thread.
        /// </summary>
        event EventHandler<Message> OnMessageFailed;

        /// <summary>
        /// This method is used to queue a Message prior to delivery by AmsDelivery. By calling SendMessage, the caller
        /// will queue the Message residing in the InProcessingFolder for delivery. Actual delivery is dependent upon
        /// the AMS Delivery component executing and processing the call. On inserting a message into the queue, a count
        /// of outstanding messages is returned based upon the queue being successfully connected. On failure, false and
        /// the maxPending value is returned.
        /// </summary>
        /// <param name="message">Complete AMS Message object to be delivered.</param>
        /// <param name="maxPending">Set maximum acceptable number of pending messages in the queue.</param>
        /// <returns></returns>
        SendMessageResult SendMessage(Message message, int maxPending);
    }
}
