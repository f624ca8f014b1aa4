/*
 * Event data carrying one agent message, for example the response that OnResponseReceived matches
 * to its request.
 */
using System;
using ValteMex.Agent.Plugin.Contract;

namespace ValteMex.JobEngine.AgentSupport
{
    public class AgentMessageEventArgs : EventArgs
    {
        public AgentMessageEventArgs(Message message)
        {
            Message = message;
        }

        public Message Message { get; private set; }
    }
}
