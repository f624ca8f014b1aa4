/*
 * Declares a factory that builds a credential handler for one agent device id.
 */
namespace ValteMex.JobEngine.AgentSupport
{
    public interface IAgentCredentialHandlerFactory
    {
        ICredentialHandler Create(string agentDeviceId);
    }

}
