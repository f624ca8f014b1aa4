// Stands in for the agent management messaging contract's MessageResponseStatus.
namespace ValteMex.AgentManagement.Messaging.Contract
{
    public enum MessageResponseStatus
    {
        Ok,
        Timeout,
        Error,
        Success,
        Failed
    }
}
