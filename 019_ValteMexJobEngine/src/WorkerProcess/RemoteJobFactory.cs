/*
 * Creates job adapters inside a worker application domain from XML job descriptions. Each job is
 * built by a licensed wrapper around a JobFactory. The job is then wrapped in an async, IJob2 or
 * plain adapter, and each adapter receives the configured object lifetime lease.
 */
using System;
using ValteMex.JobEngine.Configuration;
using ValteMex.Logging;

namespace ValteMex.JobEngine.WorkerProcess
{
    internal class RemoteJobFactory : MarshalByRefObject, IRemoteJobFactory
    {
        #region Constants

        private static readonly Log log = new Log();

        #endregion

        #region Fields

        private IPluginJobFactory jobFactory;
        private readonly TimeSpan objectLifetimeLease;

        #endregion

        #region Constructors

        public RemoteJobFactory(string sessionId)
        {
            if (sessionId == null) throw new ArgumentNullException("sessionId");
            if (sessionId.Length == 0) throw new ArgumentException("session id is empty", "sessionId");
            // Read once from the worker settings; every adapter created later gets this value.
            objectLifetimeLease = WorkerProcessSettings.GetSection().ObjectLifetimeLease;

            // Every job passes through this licensing wrapper before it is adapted.
            jobFactory = new LicensedJobFactory(new JobFactory());
        }

        #endregion

        #region MBRO overrides

        /// <summary>
        /// Returns no lease, so this instance lives as long as its application domain.
        /// </summary>
        /// <returns>
        /// Always <c>null</c>.
        /// </returns>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        #endregion

        #region Implementation of IRemoteJobFactory

        public IInternalJob CreateJob(string serializedJobDescription)
        {
            using (log.Block())
            {
                if (serializedJobDescription == null) throw new ArgumentNullException("serializedJobDescription");
                if (serializedJobDescription.Length == 0)
                    throw new ArgumentException("job description is empty", "serializedJobDescription");

                // Malformed XML fails here, before any job is created.
                JobDescription jobDescription = JobDescription.FromXml(serializedJobDescription);
                object job = jobFactory.CreateJob(jobDescription);

                // IAsyncJob is tested first, so a job implementing both interfaces gets the async
                // adapter. Interfaces are matched by full name. Every branch casts the job to
                // IJob, so a job without that interface throws InvalidCastException.
                if (job.GetType().GetInterface(typeof (IAsyncJob).FullName) != null)
                {
                    return new AsyncJobAdapter((IJob) job, objectLifetimeLease, jobDescription);
                }
                if (job.GetType().GetInterface(typeof (IJob2).FullName) != null)
                {
                    return new Job2Adapter((IJob)job, objectLifetimeLease, jobDescription);
                }

                return new JobAdapter((IJob) job, objectLifetimeLease, jobDescription);
            }
        }

        #endregion
    }
}
