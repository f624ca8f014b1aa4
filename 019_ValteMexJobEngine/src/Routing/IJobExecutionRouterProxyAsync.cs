using ValteMex.JobEngine.Scheduling;

namespace ValteMex.JobEngine.Routing
{
    /// <summary>
    /// A router connection whose calls complete as tasks.
    /// </summary>
    public interface IJobExecutionRouterProxyAsync : IJobSchedulerAsyncInternal
    {
    }
}
