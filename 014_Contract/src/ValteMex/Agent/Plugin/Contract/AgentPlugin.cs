namespace ValteMex.Agent.Plugin.Contract
{
    /// <summary>
    /// This class represents the base class for the Agent Plugin, which is used to initialize an Agent Plugin.
    /// Agent Plugins are responsible for implementing various functionalities that the Agent uses.
    /// </summary>
    public abstract class AgentPlugin : IAgentPlugin
    {
        /// <summary>
        /// The agent provides a hook to allow access to the MessagingService for each Agent Plugin.
        /// This property is used to specify the Messaging Service that should be used for messages
        /// to and from the plugin
        /// </summary>
        public abstract IMessagingService MessagingService { get; set; }

        /// <summary>
        /// The Initialize method is the first method called on the Agent Plugin.
        /// Here you should allocate any resources you are going to use and complete your initialization.
        /// </summary>
        public abstract void Initialize();

        /// <summary>
        /// The Start method tells the plugin to begin the execution of the code. Your agent can still perform
        /// blocking operations within start since the agent may call start on separate threads for each plugin.
        /// </summary>
        public abstract void Start();

        /// <summary>
        /// The Shutdown method is the last method called on the Agent Plugin.
        /// This method informs the plugin that the Agent is being unloaded and the plugin must
        /// deallocate any resources, finish unfinished tasks, and prepare to be unloaded.
        /// </summary>
        public abstract void Shutdown();
    }
}
