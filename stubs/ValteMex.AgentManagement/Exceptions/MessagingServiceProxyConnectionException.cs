// Stands in for the agent management messaging contract's connection failure.
using System;

namespace ValteMex.AgentManagement.Messaging.Contract.Exceptions
{
    [Serializable]
    public class MessagingServiceProxyConnectionException : Exception
    {
        public MessagingServiceProxyConnectionException(string message)
            : base(message)
        {
        }
    }
}
