using System;

namespace ValteMex.JobEngine.Routing
{
    /// <summary>
    /// A connection to one router, local or remote.
    /// </summary>
    public interface IJobExecutionRouterProxy : IJobScheduler, IDisposable
    {
        void Connect();

        void Abort();

        Uri RouterUri();

        bool IsRemote();
    }
}
