using System;
using System.Runtime.Remoting;
using System.Security;
using ValteMex.JobEngine.Diagnostics;
using ValteMex.JobEngine.Streaming;
using System.Threading;

namespace ValteMex.JobEngine.WorkerProcess
{
	internal class Job2Adapter : JobAdapter
	{
		public Job2Adapter(IJob job, Nullable<TimeSpan> objectLifetime, JobDescription jobDescription)
			: base(job, objectLifetime, jobDescription)
		{
		}

		public override void Execute(IInternalJobExecutionHost host)
		{
			try
			{
				// note, the host passed here is actually a proxy (running in the host process)

				// create adapters for the services
				// NOTE: We are sending our services accross the app domain boundary with
				// this RealProxy abstraction (MarshalByRefObject). 
				var resultStorageProxy = new JobResultStorageProxy(host.GetHostService<IInternalJobResultStorageService>());
				var executionHostProxy = new JobExecutionHostProxy(host.GetHostService<IInternalJobProgressService>(), jobDescription, host);

				//assume a job is at least a Streaming job and add it's local services
				executionHostProxy.AddServiceAdapter(typeof(IJobResultStorage), resultStorageProxy);
				// The host proxy acts as both the progress service and the description service.
				executionHostProxy.AddServiceAdapter(typeof(IJobProgressService), executionHostProxy);
				executionHostProxy.AddServiceAdapter(typeof(IJobDescriptionService), executionHostProxy);

				// Only used for jobs that implement IJob2; anything else makes extendedJob null
				// and the call below throws, which is reported as a JobExecutionException.
				IJob2 extendedJob = job as IJob2;

				extendedJob.Execute(executionHostProxy);
				// Termination is passed on only after Execute returns normally; a thrown job never
				// asks the host to terminate.
				if (executionHostProxy.TerminationRequested)
				{
					host.RequestTermination();
				}
			}
			catch (RemotingException ex)
			{
				string msg;
				// After Cancel, a RemotingException is the expected result of the host tearing
				// down the proxies.
				if (Thread.VolatileRead(ref canceled) == 1)
				{
					msg = "Ignoring RemotingException as job has been canceled";
				}
				else
				{
					msg = ex.Message;
				}

				throw new JobExecutionException(msg);
			}
			catch (Exception ex)
			{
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
	}
}
