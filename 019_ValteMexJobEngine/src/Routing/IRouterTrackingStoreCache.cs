/*
 * Disposable cache recording which router each job is tracked with. It also records jobs
 * registered as having remote results and their router URI, lists registered routers as a
 * URI-to-int map, and supplies throttle job descriptions.
 */
using System;
using System.Collections.Generic;

using ValteMex.JobEngine.Serialization;
using ValteMex.JobEngine.Throttling;

namespace ValteMex.JobEngine.Routing
{
    public interface IRouterTrackingStoreCache : IThrottleJobDescriptionDAL, IDisposable
    {
        void TrackAddedJob(Guid jobID, ScheduledJob job, IJobExecutionRouterProxy router);
        void TrackUpdatedJob(Guid jobID, ScheduledJob job, IJobExecutionRouterProxy router);    
        /// <summary>
        /// Unlike the other Track methods, this takes a router URI rather than a proxy and no
        /// ScheduledJob.
        /// </summary>
        void TrackRemoteJobInMemoryOnly(Guid jobID, Uri routerUri);
        void RemoveTrackedJob(Guid jobID, IJobExecutionRouterProxy router);

        Uri GetJobRouterUri(Guid jobId);
        IDictionary<Uri, int> GetAllRegisteredRouters();

        void RegisterRemoteResults(Guid jobId, Uri targetRouterUri);
        bool AreRemoteResults(Guid jobId);
        Uri GetRemoteResultsRouterUri(Guid jobId);
        void DeleteRemoteResults(Guid jobId);
    }
}
