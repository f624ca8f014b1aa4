// Stands in for the agent host's ping message: the host checks that a plug-in answers.
using ValteMex.Agent.Plugin.Contract;

namespace ValteMexAgentPluginClient
{
    public class InfraPingMessage
    {
        private readonly Message message;

        private InfraPingMessage(Message message)
        {
            this.message = message;
        }

        public static string MessageType()
        {
            return "infraPing";
        }

        public static InfraPingMessage From(Message message)
        {
            return new InfraPingMessage(message);
        }

        /// <summary>
        /// The answer echoes the ping's data.
        /// </summary>
        public string Response()
        {
            return "PONG " + message.MessageData;
        }
    }
}
