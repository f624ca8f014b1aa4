// Stands in for the agent host's request for plug-in diagnostics.
namespace ValteMexAgentPluginClient
{
    public static class CollectPluginDiagnosticsMessage
    {
        public static string MessageType()
        {
            return "infraCollectPluginDiagnostics";
        }

        /// <summary>
        /// The answer of a plug-in that has no diagnostics to hand over.
        /// </summary>
        public static string EmptyResponse()
        {
            return string.Empty;
        }
    }
}
