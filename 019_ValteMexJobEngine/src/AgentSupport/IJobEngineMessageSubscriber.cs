using System;
using ValteMex.AgentManagement.Messaging.Contract.Subscriptions;

namespace ValteMex.JobEngine.AgentSupport
{
    /// <summary>
    /// Receives the messages that agents send to the poller's job engine.
    /// </summary>
    public interface IJobEngineMessageSubscriber : IBatchingMessageSubscriber, IDisposable
    {
    }
}
