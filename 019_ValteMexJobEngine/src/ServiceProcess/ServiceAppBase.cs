using ValteMex.JobEngine.AgentSupport;

namespace ValteMex.JobEngine.ServiceProcess
{
    /// <summary>
    /// The application a job engine service runs, in full mode or as an agent plug-in.
    /// </summary>
    public abstract class ServiceAppBase
    {
        public abstract void Start();

        /// <summary>
        /// Serves the agent given by the settings; returns when the agent closes the channel.
        /// </summary>
        public abstract void StartInAgentMode(CommunicationSettings settings);

        public abstract void Stop();
    }
}
