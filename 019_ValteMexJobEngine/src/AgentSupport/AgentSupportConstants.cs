/*
 * Holds the fixed strings the job engine uses in agent mode: names of command-line arguments, a
 * messaging sender id, a URI scheme, and the message type names. Each value is a compile-time
 * constant, so other assemblies embed the text in their own build. A changed value only reaches
 * code that is rebuilt against it.
 */
namespace ValteMex.JobEngine.AgentSupport
{
    /// <summary>
    /// Contains constants related to the JobEngine agent support feature.
    /// </summary>
    public static class AgentSupportConstants
    {
        public const string AgentModeCommandLineArgument = "agentMode";
        
        public const string ClientIdCommandLineArgument = "id";

        public const string EndpointCommandLineArgument = "ep";

        public const string MessagingSenderId = "JobEngine";

        /// <summary>
        /// Only the scheme name is stored here, without a colon or slashes.
        /// </summary>
        public const string AgentRouterUriScheme = "sw-agent";
        
        /// <summary>
        /// Each message type value is the same text as its member name, so a type string maps back
        /// to its constant by text alone. Changing a value changes the text both sides compare.
        /// </summary>
        public static class MessageTypes
        {
            public const string AddJob = "AddJob";
            public const string RemoveJob = "RemoveJob";
            public const string RemoveJobs = "RemoveJobs";
            public const string UpdateJob = "UpdateJob";
            public const string Clear = "Clear";
            public const string GetPublicKey = "GetPublicKey";
            public const string EnumerateScheduledJobs = "EnumerateScheduledJobs";
            public const string AddExecutionEngine = "AddExecutionEngine";
            public const string RemoveExecutionEngine = "RemoveExecutionEngine";
            public const string EnumerateExecutionEngines = "EnumerateExecutionEngines";
            public const string SuspendExecutionEngine = "SuspendExecutionEngine";
            public const string ResumeExecutionEngine = "ResumeExecutionEngine";
            public const string ExecutionEngineExists = "ExecutionEngineExists";
            public const string AddPolicy = "AddPolicy";
            public const string RemovePolicy = "RemovePolicy";
            public const string UpdatePolicy = "UpdatePolicy";
            public const string EnumeratePolicies = "EnumeratePolicies";
            public const string PolicyExists = "PolicyExists";
            public const string GetJobResultStream = "GetJobResultStream";
            public const string DeleteJobResult = "DeleteJobResult";
            public const string CancelJob = "CancelJob";
            public const string ProcessFinishedJobs = "ProcessFinishedJobs";
            public const string ProcessJobProgress = "ProcessJobProgress";
            public const string UpdateThrottlingData = "UpdateThrottlingData";
            public const string RegisterAgentEngine = "RegisterAgentEngine";
        }
    }
}
