/*
 * Declares a message channel that is initialized with settings, sends messages, waits, and raises
 * an event for each message it receives.
 */
using ValteMex.Agent.Plugin.Contract;
using System;

namespace ValteMex.JobEngine.AgentSupport
{
    public interface IAgentServiceCommunication
    {
        event EventHandler<Message> OnMessageReceived;

        void Initialize(CommunicationSettings settings);

        void Wait();

        void SendMessage(Message msg);
    }
}
