/*
 * Creates jobs inside the application domain that hosts each job's assembly. CreateJob takes the
 * assembly name from the job's type name, asks the manager for that domain, hands the job
 * description to the domain's remote factory as uncompressed XML, and wraps the returned job in an
 * asynchronous or plain decorator that keeps the domain info with the job.
 */
using System;
using ValteMex.Logging;

namespace ValteMex.JobEngine.WorkerProcess
{
    class AppDomainJobFactory : IJobFactory
    {
        private static readonly Log log = new Log();
        private IAppDomainManager manager;

        public AppDomainJobFactory(IAppDomainManager manager)
        {
            using (log.Block())
            {
                if (manager == null)
                {
                    throw new ArgumentNullException("manager");
                }
                this.manager = manager;
            }
        }

        /// <summary>
        /// Creates a new job object and loads the corresponding assembly into the appdomain if it has not been loaded yet.
        /// </summary>
        public IInternalJob CreateJob(JobDescription jobDescription)
        {
            using (log.Block())
            {
                if (jobDescription == null)
                {
                    throw new ArgumentNullException("jobDescription");
                }

                string assemblyNameOnly = TypeNameUtil.GetAssemblyName(jobDescription.TypeName);
                AppDomainInfo appDomainInfo = manager.FindAppDomain(assemblyNameOnly);

                // The description goes to the remote factory as an XML string rather than as an
                // object.
                string xml = JobDescription.ToUncompressedXml(jobDescription);
                IInternalJob job = appDomainInfo.RemoteJobFactory.CreateJob(xml);

                if (job is IInternalAsyncJob)
                {
                    return new AsyncJobDecorator((IInternalAsyncJob)job, appDomainInfo);
                }

                return new JobDecorator(job, appDomainInfo);
            }
        }
    }
}
