// Stands in for the agent management service's client. That service (on the polling engine) is
// not part of this product and is not rebuilt, so each request fails the way it does while the
// service is stopped.
using System;
using System.Net.Sockets;

namespace ValteMex.AgentManagement.Contract
{
    public class AgentManagementServiceClient : IDisposable
    {
        private readonly string hostname;
        private readonly int port;

        internal AgentManagementServiceClient(string hostname, int port)
        {
            this.hostname = hostname;
            this.port = port;
        }

        public AgentStatusAndResponseTime GetAgentStatusAndResponseTimeByAgentAddress(string agentAddress)
        {
            throw new SocketException((int)SocketError.ConnectionRefused);
        }

        public void Dispose()
        {
        }

        public override string ToString()
        {
            return string.Format("AgentManagementService at {0}:{1}", hostname, port);
        }
    }
}
