using System;
using ValteMex.JobEngine.Scheduling;

namespace ValteMex.JobEngine.Routing
{
    /// <summary>
    /// The router: passes scheduler calls to the local scheduler or to the router that holds the
    /// job.
    /// </summary>
    public interface IJobRouterEngine : IJobScheduler
    {
        void Start(ICredentialHandler credentialHandler);

        void Shutdown();

        IJobSchedulerInternal LocalScheduler { get; }

        /// <summary>
        /// Sends the local throttling data to the given router.
        /// </summary>
        void UpdateRouterThrottlingData(Uri routerUri);
    }
}
