using System;
using System.Runtime.Remoting;
using System.Security;
using ValteMex.JobEngine.Diagnostics;
using ValteMex.JobEngine.Streaming;
using ValteMex.Logging;
using ValteMex.JobEngine.Configuration;

namespace ValteMex.JobEngine.WorkerProcess
{
	internal class JobAdapter : SelfSponsoredMarshalByRefObject, IInternalJob
	{
		private static readonly Log log = new Log();

		protected IJob job;
		/// <summary>
		/// An int rather than a bool so it can be used with Interlocked.Exchange and
		/// Thread.VolatileRead across threads.
		/// </summary>
		protected int canceled; // used with Interlocked methods
		protected JobDescription jobDescription;

		public JobAdapter(IJob job, Nullable<TimeSpan> objectLifetime, JobDescription jobDescription)
			: base(objectLifetime)
		{
			if (job == null)
				throw new ArgumentNullException("job");
			if (jobDescription == null)
				throw new ArgumentNullException("jobDescription");

			this.job = job;
			this.jobDescription = jobDescription;
		}

		#region IInternalJob implementation

		public void Cancel()
		{
			// Set before job.Cancel(), so a RemotingException raised by the cancellation is
			// reported as the result of the cancel.
			System.Threading.Interlocked.Exchange(ref canceled, 1);
			job.Cancel();
		}

		public virtual void Execute(IInternalJobExecutionHost host)
		{
			try
			{
				// note, the host passed here is actually a proxy (running in the host process)			

				// create adapters for the services
				// NOTE: We are sending our services accross the app domain boundary with
				// this RealProxy abstraction (MarshalByRefObject). 
				var resultStorageProxy = new JobResultStorageProxy(host.GetHostService<IInternalJobResultStorageService>());
				job.Execute(resultStorageProxy);
			}
			catch (RemotingException ex)
			{
				string msg;
				if (System.Threading.Thread.VolatileRead(ref canceled) == 1)
				{
					msg = "Ignoring RemotingException as job has been canceled";
				}
				else
				{
					msg = ex.Message;
				}

				// Every non-fatal exception is rethrown as JobExecutionException so that only that
				// type crosses the remoting boundary to the host.
				throw new JobExecutionException(msg);
			}
			catch (Exception ex)
			{
				// Fatal exceptions are rethrown unchanged so the process can fail rather than
				// report them as a job error.
				if (ExceptionUtils.IsFatal(ex))
					throw;

				var jee = new JobExecutionException(ex.ToString());
				throw jee;
			}
			finally
			{
				// prevent renewal of the lease, the host
				// will now let it expire.
				RenewLease = false;
			}
		}

		#endregion
	}
}
