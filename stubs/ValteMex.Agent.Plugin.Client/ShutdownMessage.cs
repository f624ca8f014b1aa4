// Stands in for the agent host's shutdown message.
namespace ValteMexAgentPluginClient
{
    public static class ShutdownMessage
    {
        public static string MessageType()
        {
            return "infraShutdown";
        }
    }
}
