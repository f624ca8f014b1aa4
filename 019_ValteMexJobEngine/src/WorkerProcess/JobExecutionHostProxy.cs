/*
 * Gives a job its own host view. It holds the job's description, a progress service and a local
 * container of service adapters, and falls back to the shared internal host. Service lookups check
 * the local container first, so an adapter registered through AddServiceAdapter overrides a host
 * service of the same type for this job only. Progress updates go to the supplied progress
 * service, not to the host. The termination flag is local to the proxy: RequestTermination sets
 * it, nothing here clears it, and the wrapped host is not told.
 */
using System;

namespace ValteMex.JobEngine.WorkerProcess
{
    /// <summary>
    /// This class wraps the IJobExecutionHost, allow a job to have its own independant progress service.
    /// </summary>
    internal class JobExecutionHostProxy : IJobExecutionHost, IJobDescriptionService, IJobProgressService
    {
        private readonly IInternalJobProgressService progressService;
        private readonly JobDescription jobDescription;
        private readonly IInternalJobExecutionHost host;
        private readonly HostServiceContainer<object> container = new HostServiceContainer<object>();
        private bool terminationRequested;

        public JobExecutionHostProxy(IInternalJobProgressService progressService, JobDescription jobDescription, IInternalJobExecutionHost host)
        {
            if (progressService == null)
            {
                throw new ArgumentNullException("progressService");
            }

            if (jobDescription == null)
            {
                throw new ArgumentNullException("jobDescription");
            }

            if (host == null)
            {
                throw new ArgumentNullException("host");
            }

            this.progressService = progressService;
            this.jobDescription = jobDescription;
            this.host = host;
        }

        /// <summary>
        /// The lookup order is the local adapters first, then the host. When neither has the type,
        /// the result is whatever the host's GetHostService returns.
        /// </summary>
        public T GetHostService<T>()
        {
            T service;
            if (container.TryGetHostService<T>(out service))
            {
                return service;
            }

            return host.GetHostService<T>();
        }

        public bool TerminationRequested
        {
            get
            {
                return terminationRequested;
            }
        }

        public void RequestTermination()
        {
            terminationRequested = true;
        }

        /// <summary>
        /// Adapters should be added before the job starts asking for services. A lookup made before
        /// registration falls through to the host.
        /// </summary>
        internal void AddServiceAdapter(Type type, object adapter)
        {
            container.AddService(type, adapter);
        }

        public JobDescription JobDescription
        {
            get
            {
                return this.jobDescription;
            }
        }

        /// <summary>
        /// Forwarded unchanged to the progress service passed to the constructor.
        /// </summary>
        public void UpdateProgress(string progress)
        {
            this.progressService.UpdateProgress(progress);
        }
    }
}
