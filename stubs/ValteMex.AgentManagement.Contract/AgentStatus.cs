// Stands in for the agent management service's contract: the agent states pollers read.
namespace ValteMex.AgentManagement.Contract
{
    public enum AgentStatus
    {
        Unknown,
        Unreachable
    }
}
