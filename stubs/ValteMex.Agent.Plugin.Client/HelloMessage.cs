// Stands in for the agent host's hello message, sent when the agent connects to its management
// server. Its data is "agentDeviceId;amsDeviceId".
using System;
using ValteMex.Agent.Plugin.Contract;

namespace ValteMexAgentPluginClient
{
    public class HelloMessage
    {
        private readonly string[] parts;

        private HelloMessage(Message message)
        {
            parts = (message.MessageData ?? string.Empty).Split(';');
            if (parts.Length != 2)
                throw new FormatException("HELLO message data is not 'agentDeviceId;amsDeviceId'.");
        }

        public static string MessageType()
        {
            return "infraHello";
        }

        public static HelloMessage From(Message message)
        {
            return new HelloMessage(message);
        }

        public string AgentDeviceId()
        {
            return parts[0];
        }

        public string AmsDeviceId()
        {
            return parts[1];
        }
    }
}
