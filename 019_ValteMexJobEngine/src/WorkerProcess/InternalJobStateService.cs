using System;
using ValteMex.JobEngine.JobStates;

namespace ValteMex.JobEngine.WorkerProcess
{

    // Represents the implementation of IJobStateService that is used inside
    // the worker process.
    // Its main goal is to hide the Dispose method of the impl class so that
    // it can be exposed via remoting
    class InternalJobStateService : IDisposable
    {
        /// <summary>
        /// Callers receive this only as IJobStateService through Service, so they cannot dispose
        /// it; this wrapper owns disposal.
        /// </summary>
        IInternalJobStateService service;

        // Initializes the object with the implementation object
        public InternalJobStateService(IInternalJobStateService jobStateService)
        {
            if (jobStateService == null)
                throw new ArgumentNullException("jobStateService");

            this.service = jobStateService;
        }

        // Returns implementation to be marshaled
        public IJobStateService Service
        {
            get { return service; }
        }

        public void Dispose()
        {
            service.Dispose();
        }

        // Commits the state once all of the data (including the parent jobid)
        // were transferred
        public void CommitState( JobState jobState)
        {
            service.CommitState(jobState);
        }
    }

}
