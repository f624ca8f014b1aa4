using System;
using System.Threading;
using ValteMex.JobEngine.Diagnostics;
using ValteMex.JobEngine.Streaming;
using System.Runtime.Remoting;

namespace ValteMex.JobEngine.WorkerProcess
{
    /// <summary>
    /// Adapts old <code>IJob</code> interface to newer <code>IJob2</code> or IAsyncJob.
    /// </summary>
    /// <remarks>
    /// <para>Handles translation of new specific exception types into old generic
    /// <code>JobExecutionException</code> (with or without actual reason).</para>
    /// <para>Translates between <code>JobID</code> and newer <code>JobDescription</code>
    /// structure.</para>
    /// </remarks>
    internal class AsyncJobAdapter : Job2Adapter, IInternalAsyncJob
    {
        public AsyncJobAdapter(IJob job, TimeSpan? objectLifetime, JobDescription jobDescription)
            : base(job, objectLifetime, jobDescription)
        {
        }

        /// <summary>
        /// Wires the job's host so the old job sees result storage, progress and description
        /// services through adapters, then starts the async job. Any failure while starting comes
        /// out as a JobExecutionException, except fatal exceptions, which pass through unchanged.
        /// </summary>
        public IAsyncResult BeginExecute(IInternalJobExecutionHost host, AsyncCallback callback, object stateObject)
        {
            try
            {
                var resultStore = new JobResultStorageProxy(host.GetHostService<IInternalJobResultStorageService>());
                
                // The proxy registers itself as both the progress service and the description
                // service, so one object answers both lookups.
                var jobHost = new JobExecutionHostProxy(host.GetHostService<IInternalJobProgressService>(), jobDescription, host);
                jobHost.AddServiceAdapter(typeof(IJobResultStorage), resultStore);
                jobHost.AddServiceAdapter(typeof(IJobProgressService), jobHost);
                jobHost.AddServiceAdapter(typeof(IJobDescriptionService), jobHost);

                // The cast throws InvalidCastException if the wrapped job is not an IAsyncJob. The
                // general catch below turns that into a JobExecutionException.
                var job = (IAsyncJob)this.job;
                return job.BeginExecute(jobHost, callback, stateObject);
            }
            catch (RemotingException remotingException)
            {
                // Remoting calls can also occur when the host process is canceling a job.  In this case the host process will 
                // be shutting down.  We don't thing there is much we can do in this case.  The JobExecutionEngine will
                // detect that the process has gone away.
                string msg;
                // The canceled flag is read with VolatileRead so a cancel set on another thread is
                // seen here.
                if (Thread.VolatileRead(ref canceled) == 1)
                {
                    msg = String.Format("Ignoring RemotingException as job has been canceled");
                }
                else
                {
                    msg = remotingException.Message;
                }

                throw new JobExecutionException(msg);
            }
            catch (Exception e)
            {
                // Fatal exceptions are rethrown as they are, so they are not wrapped into a job
                // failure.
                if (ExceptionUtils.IsFatal(e))
                    throw;

                var ex = new JobExecutionException(e.ToString());
                throw ex;
            }
            finally
            {
                // This runs on success and on every failure path, so the lease is never renewed
                // after BeginExecute returns.
                RenewLease = false;
            }
        }

        public void EndExecute(IAsyncResult result)
        {
            var job = (IAsyncJob)this.job;
            job.EndExecute(result);
        }
    }
}
