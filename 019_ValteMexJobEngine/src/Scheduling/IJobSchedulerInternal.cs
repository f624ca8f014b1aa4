/*
 * Internal scheduler contract extending the public one with per-job result streams, remote results
 * kept for a TTL and progress reports. It also exposes the credential handler and name and
 * exchanges throttling data, with a completion event and a scale factor calculator.
 */
using System;
using System.IO;
using ValteMex.JobEngine;
using ValteMex.JobEngine.Serialization;
using ValteMex.JobEngine.ServiceProcess;
using ValteMex.JobEngine.Throttling;

namespace ValteMex.JobEngine.Scheduling
{
    public interface IJobSchedulerInternal : IJobScheduler
    {
        Stream GetJobResultStream(Guid jobId);
        /// <summary>
        /// Pairs with GetJobResultStream; both key the stream by job ID alone, unlike the async
        /// variant that also takes a stream name.
        /// </summary>
        void SetJobResultStream(Guid jobId, Stream stream);
        void AddRemoteResult(Uri notificationAddress, FinishedJobInfo finishedJobInfo, TimeSpan resultTTL);

        void ProcessJobProgress(Uri notificationUri, Guid jobId, string state, string progress);
        ICredentialHandler CredentialHandler { get; }
        string Name { get; }

        event EventHandler<ThrottleDataCalculationEventArgs> ThrottleDataCalculationComplete;
        void UpdateThrottlingData(ThrottleData data);
        ThrottleData GetThrottlingData();
        IThrottleScaleFactorCalculator ThrottleScaleFactorCalculator { get; }
    }
}
