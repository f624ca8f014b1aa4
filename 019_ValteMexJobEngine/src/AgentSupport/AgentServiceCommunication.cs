using System;

using ValteMex.Agent.Plugin.Contract;

namespace ValteMex.JobEngine.AgentSupport
{
    /// <summary>
    /// Manages SWI Agent Message routing and communication with SWI JobEngines
    /// </summary>
    public class AgentServiceCommunication : IAgentServiceCommunication
    {
        /// <summary>
        /// Initialize AgentServiceCommunication
        /// </summary>
        /// <param name="settings">AgentServiceCommunication settings</param>
        public void Initialize(CommunicationSettings settings)
        {
            if (settings == null)
                throw new ArgumentNullException("settings");            

            // The handler is attached before Start so that no message arriving right after the
            // connection opens is missed.
            ValteMexAgentPluginClient.Communications.Instance.OnMessageReceived += MessageReceived;
            ValteMexAgentPluginClient.Communications.Instance.Start(settings.Endpoint, settings.ClientId);
        }

        /// <summary>
        /// Wait for the communicator, then stop it
        /// </summary>
        public void Wait()
        {
            // Blocks until the communicator finishes, and only then stops it, so Stop never cuts
            // off work that Wait was still covering.
            ValteMexAgentPluginClient.Communications.Instance.Wait();
            ValteMexAgentPluginClient.Communications.Instance.Stop();
        }

        /// <summary>
        /// Send message
        /// </summary>
        /// <param name="msg">message</param>
        public void SendMessage(Message msg)
        {
            // int.MaxValue is passed as the send limit, so a send is never bounded by a short
            // value here.
            ValteMexAgentPluginClient.Communications.Instance.SendMessage(msg, int.MaxValue);
        }

        /// <summary>
        /// OnMessageReceived handler
        /// </summary>
        /// <param name="sender">Message source</param>
        /// <param name="e">Message received</param>
        private void MessageReceived(object sender, Message e)
        {
            // OnMessageReceived starts as an empty delegate, so it can be invoked without a null
            // check even when nobody has subscribed.
            OnMessageReceived(this, e);
        }

        /// <summary>
        /// Event fired when a message is received.
        /// </summary>
        public event EventHandler<Message> OnMessageReceived = delegate { };
    }
}
