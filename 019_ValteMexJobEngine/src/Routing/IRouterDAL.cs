using System;
using System.Collections.Generic;

namespace ValteMex.JobEngine.Routing
{
    /// <summary>
    /// Stored routing of jobs to the routers that run them.
    /// </summary>
    public interface IRouterDAL
    {
        void TrackAddedJob(Guid jobId, int routerId);

        Uri GetJobRouterUri(Guid jobId);

        void RemoveTrackedJob(Guid jobId);

        void RemoveTrackedJobs(Guid[] jobIds);

        int RegisterRouter(string uri);

        int GetRegisteredRouter(string uri);

        void RemoveRegisteredRouter(string uri);

        IDictionary<string, int> GetAllRegisteredRouters();
    }
}
