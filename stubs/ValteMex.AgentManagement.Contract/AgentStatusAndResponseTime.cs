// Stands in for the agent management service's contract: what it answers about one agent.
using System;

namespace ValteMex.AgentManagement.Contract
{
    public class AgentStatusAndResponseTime
    {
        public AgentStatus Status { get; set; }

        public TimeSpan ResponseTime { get; set; }

        public string DNS { get; set; }
    }
}
