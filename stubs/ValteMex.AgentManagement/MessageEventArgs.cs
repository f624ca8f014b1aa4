// Stands in for the agent management messaging contract's MessageEventArgs.
using System;

namespace ValteMex.AgentManagement.Messaging.Contract
{
    public class MessageEventArgs : EventArgs
    {
        public MessageEventArgs(Message message)
        {
            Message = message;
        }

        public Message Message { get; private set; }
    }
}
