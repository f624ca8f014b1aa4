/*
 * Wraps another job so that its app domain counts it as running for exactly as long as Execute
 * runs. Cancel is passed straight through unchanged. The original job does not need to know about
 * the counting, and the decorator relies on nothing but its interface.
 */
using System;

namespace ValteMex.JobEngine.WorkerProcess
{
    /// <summary>
    /// This class decorates an existing job, providing additional pre-post behavior without having intimate knowledge of the original job.
    /// </summary>
    internal class JobDecorator : IInternalJob
    {
        private IInternalJob original;
        private AppDomainInfo appDomain;

        public JobDecorator(IInternalJob original, AppDomainInfo appDomain)
        {
            if (original == null)
            {
                throw new ArgumentNullException("original");
            }
            
            if(appDomain == null)
            {
                throw new ArgumentNullException("appDomain");
            }

            this.original = original;
            this.appDomain = appDomain;
        }
        
        public void Cancel()
        {
            this.original.Cancel();
        }

        public void Execute(IInternalJobExecutionHost host)
        {
            appDomain.IncreaseRunningJob();
            try
            {
                this.original.Execute(host);
            }
            finally
            {
                // The decrement is in finally, so a job that throws still lowers the count.
                // Otherwise the app domain would seem busy forever.
                appDomain.DecreaseRunningJob();
            }
        }
    }
}
