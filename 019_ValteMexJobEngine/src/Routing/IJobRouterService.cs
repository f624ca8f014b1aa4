/*
 * Job scheduler contract extended with a start that takes a credential handler, a shutdown, and
 * the local scheduler.
 */
using ValteMex.JobEngine.Scheduling;

namespace ValteMex.JobEngine.Routing
{
    public interface IJobRouterService : IJobScheduler
    {
        void Start(ICredentialHandler credentialHandler);
        void Shutdown();

        IJobSchedulerInternal LocalScheduler { get; }
    }
}
