// Stands in for the agent host's log level message; its data is the level name.
using System;
using ValteMex.Agent.Plugin.Contract;

namespace ValteMexAgentPluginClient
{
    public class SetLogLevelMessage
    {
        public enum LogLevel_t
        {
            OFF,
            FATAL,
            ERROR,
            WARN,
            INFO,
            DEBUG,
            TRACE
        }

        private readonly Message message;

        private SetLogLevelMessage(Message message)
        {
            this.message = message;
        }

        public static string MessageType()
        {
            return "infraSetLogLevel";
        }

        public static SetLogLevelMessage From(Message message)
        {
            return new SetLogLevelMessage(message);
        }

        public LogLevel_t LogLevel()
        {
            return (LogLevel_t)Enum.Parse(typeof(LogLevel_t), message.MessageData, true);
        }
    }
}
