// Stands in for the agent management service's client factory (see AgentManagementServiceClient).
namespace ValteMex.AgentManagement.Contract
{
    public static class AgentManagementServiceFactory
    {
        public static AgentManagementServiceClient Create(string hostname, int port, bool useCertificate, bool useMessageSecurity)
        {
            return new AgentManagementServiceClient(hostname, port);
        }
    }
}
