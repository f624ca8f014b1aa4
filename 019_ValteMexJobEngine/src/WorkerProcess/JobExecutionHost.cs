/*
 * Backs one running job in the worker. The constructor registers the job state service and the
 * execution info service, and GetHostService hands them out by interface type. CreateStream writes
 * results into the job's result set, and UpdateProgress stores the text on the active job. Dispose
 * commits the active job's current state, then disposes the state service and clears RenewLease,
 * so it belongs after the job has finished.
 */
using System;
using System.IO;
using ValteMex.JobEngine.JobStates;
using ValteMex.JobEngine.Streaming;

namespace ValteMex.JobEngine.WorkerProcess
{
    /// <summary>
    /// Serves one job execution in the worker: result streams, progress, job state and execution
    /// information. Disposing it keeps the job state when the execution completed.
    /// </summary>
    internal class JobExecutionHost : SelfSponsoredMarshalByRefObject, IInternalJobExecutionHost,
        IInternalJobResultStorageService, IInternalJobProgressService, IDisposable
    {
        private readonly HostServiceContainer<object> services = new HostServiceContainer<object>();
        private readonly JobResultSet streamSet;
        private readonly ActiveJob activeJob;
        private InternalJobStateService stateService;

        public JobExecutionHost(JobResultSet streamSet, ActiveJob activeJob, TimeSpan? objectLifetime, IJobStateManager jobStateManager)
            : base(objectLifetime)
        {
            if (streamSet == null) throw new ArgumentNullException("streamSet");
            if (activeJob == null) throw new ArgumentNullException("activeJob");
            if (jobStateManager == null) throw new ArgumentNullException("jobStateManager");

            this.streamSet = streamSet;
            this.activeJob = activeJob;

            // The state service is fetched for the pair of scheduled job id and job id.
            stateService = new InternalJobStateService(jobStateManager.GetService(activeJob.JobExecutionInfo.ScheduledJobID, activeJob.JobId));
            // Both services are registered under their public interfaces, so
            // GetHostService<IJobStateService>() returns the wrapped Service object, not the
            // internal wrapper.
            AddService(typeof(IJobStateService), stateService.Service);
            AddService(typeof(IJobExecutionInfoService), new InternalJobExecutionInfoService(activeJob).Service);
        }

        public bool TerminationRequested { get; private set; }

        public void AddService(Type type, object service)
        {
            services.AddService(type, service);
        }

        public T GetHostService<T>()
        {
            return services.GetHostService<T>();
        }

        public void RequestTermination()
        {
            // This only sets a flag; whatever runs the job must read TerminationRequested and act
            // on it.
            TerminationRequested = true;
        }

        public Stream CreateStream(string streamName)
        {
            return streamSet.CreateStream(streamName);
        }

        public void UpdateProgress(string progress)
        {
            activeJob.Progress = progress;
        }

        public void Dispose()
        {
            // Nulling the field makes a second Dispose skip the commit, while RenewLease is still
            // cleared again.
            if (stateService != null)
            {
                stateService.CommitState(activeJob.State);
                stateService.Dispose();
                stateService = null;
            }
            RenewLease = false;
        }
    }
}
