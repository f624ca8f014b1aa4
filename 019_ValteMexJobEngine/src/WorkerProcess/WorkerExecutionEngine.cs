/*
 * Runs jobs inside a worker process by linking a journal of active jobs to a queue manager, a
 * dispatcher, a job monitor and a result store through events. SubmitJob records a job in the
 * journal and enqueues its id. When the queue manager raises JobAvailable, the job is found again
 * by id and dispatched. Monitor timeouts cancel a job the same way. Other handlers update
 * performance counters and latch a termination request reported by an executed job.
 * LocalJobFactory builds jobs in the current AppDomain and wraps them in decorators.
 */
using System;
using System.Runtime.InteropServices;
using ValteMex.Logging;
using ValteMex.JobEngine.Data;
using ValteMex.JobEngine.Diagnostics;
using System.Data.SqlClient;
using System.IO;
using ValteMex.JobEngine.Engine;
using System.ServiceModel;

namespace ValteMex.JobEngine.WorkerProcess
{
	internal class WorkerExecutionEngine : IJobExecutionEngine
	{
		private readonly IJobQueueManager queueManager;
		private readonly IJobDispatcher dispatcher;
		private readonly ActiveJobsJournal<ActiveJob> journal;
		private readonly IResultStore resultStore;
		private readonly IJobMonitor monitor;
		private readonly WorkerProcessPerformanceCounters performanceCounters;
		private readonly IPluginStore pluginStore;
		private bool terminationRequested = false;
		private static readonly Log log = new Log();

		/// <summary>
		/// Every dependency is required. Handlers are attached before queueManager.Start(), so no
		/// JobAvailable raised after starting goes unhandled.
		/// </summary>
		internal WorkerExecutionEngine(IResultStore resultStore
			, ActiveJobsJournal<ActiveJob> journal
			, IJobMonitor jobMonitor
			, IJobDispatcher jobDispatcher
			, IJobQueueManager queueManager
			, IPluginStore pluginStore
			)
		{
			if (resultStore == null)
			{
				throw new ArgumentNullException("resultStore");
			}
			if (journal == null)
			{
				throw new ArgumentNullException("journal");
			}
			if (jobMonitor == null)
			{
				throw new ArgumentNullException("jobMonitor");
			}
			if (jobDispatcher == null)
			{
				throw new ArgumentNullException("jobDispatcher");
			}
			if (queueManager == null)
			{
				throw new ArgumentNullException("queueManager");
			}
			if (pluginStore == null)
			{
				throw new ArgumentNullException("pluginStore");
			}

			this.performanceCounters = new WorkerProcessPerformanceCounters();
			this.pluginStore = pluginStore;
			this.journal = journal;
			this.resultStore = resultStore;
			this.resultStore.ResultAdded += ResultAddedRaised;
			this.resultStore.ResultRemoved += ResultRemovedRaised;

			monitor = jobMonitor;
			monitor.JobTimeout += OnJobTimeout;
			monitor.JobMonitored += JobMonitoredRaised;
			monitor.JobNotMonitored += JobNotMonitoredRaised;

			dispatcher = jobDispatcher;
			dispatcher.JobExecuted += OnJobExecuted;

			this.queueManager = queueManager;
			this.queueManager.JobAvailable += OnJobAvailable;
			// Construction starts the queue, so the engine accepts work as soon as it exists.
			this.queueManager.Start();
		}

		/// <summary>
		/// The plug-in store is disposed first, which stops its file watching. Then the queue stops
		/// handing out jobs, and then the monitor shuts down.
		/// </summary>
		public void Shutdown()
		{
			using (log.Block())
			{
				pluginStore.Dispose();
				queueManager.Stop();
				monitor.Shutdown();
			}
		}

		public void SubmitJob(Guid jobId, JobDescription jobDescription
							, JobExecutionInfo jobExecutionInfo)
		{
			using (log.Block())
			{
				if (log.IsDebugEnabled)
				{
					log.DebugFormat("Submitting job {0}", jobId);
				}

				// The job goes into the journal before its id is enqueued, because OnJobAvailable
				// finds jobs by id in the journal.
				var job = new ActiveJob(jobId, jobDescription, jobExecutionInfo);
				journal.AddJob(job);
				job.Submit();

				// The queue holds only the id and priority. The description stays with the journal
				// entry.
				queueManager.EnqueueJob(jobId, jobDescription.Priority);
				performanceCounters.JobQueued();
			}
		}

		public void CancelJob(Guid jobId)
		{
			using (log.Block())
			{
				var job = journal.FindJob(jobId);
				dispatcher.Cancel(job);
			}
		}

		/// <summary>
		/// Results keep the order of jobIds. For example, ids [a, b] give [result(a), result(b)].
		/// </summary>
		public JobResult[] GetJobResult(Guid[] jobIds)
		{
			using (log.Block())
			{
				if (jobIds == null)
				{
					throw new ArgumentNullException("jobIds");
				}

				var result = new JobResult[jobIds.Length];

				for (int i = 0; i < jobIds.Length; i++)
				{
					var job = journal.FindJob(jobIds[i]);
					result[i] = job.MakeJobResult(resultStore);
				}

				return result;
			}
		}

		public Stream GetJobResultStream(Guid jobId)
		{
			log.Debug("GetJobResultStream");
			return resultStore.GetJobResultStream(jobId);
		}

		public void CleanupJobResults(Guid[] jobIds)
		{
			using (log.Block())
			{
				if (jobIds == null)
				{
					throw new ArgumentNullException("jobIds");
				}

				// Journal entries are removed for every id. Stored results are deleted only for
				// ids the result store still holds, so ids without results are skipped.
				journal.RemoveJobs(jobIds);
				Array.ForEach(jobIds, jobId =>
				{
					if (resultStore.ContainsJobResult(jobId))
					{
						resultStore.DeleteJobResult(jobId);
					}
				});
			}
		}

		public InstalledPlugin[] GetInstalledPlugins()
		{
			throw new InvalidOperationException("This method should never been called for a worker process");
		}

		/// <summary>
		/// Reports the flag set by OnJobExecuted.
		/// </summary>
		public bool IsTerminationRequested()
		{
			return terminationRequested;
		}

		#region event handlers

		/// <summary>
		/// Runs when the queue manager selects a job. It looks up the journal entry by id and hands
		/// it to the dispatcher.
		/// </summary>
		private void OnJobAvailable(object sender, JobAvailableEventArgs e)
		{
			using (log.Block())
			{
				var job = journal.FindJob(e.Id);
				dispatcher.Dispatch(job);
				performanceCounters.JobDispatched();
			}
		}

		/// <summary>
		/// A monitor timeout is handled as a cancellation through the same dispatcher path as
		/// CancelJob.
		/// </summary>
		private void OnJobTimeout(object sender, JobAvailableEventArgs e)
		{
			using (log.Block())
			{
				var job = journal.FindJob(e.Id);
				dispatcher.Cancel(job);
				performanceCounters.JobTimeout();
			}
		}

		/// <summary>
		/// Once an executed job reports TerminationRequested, the flag stays set. Nothing here
		/// clears it.
		/// </summary>
		private void OnJobExecuted(object sender, JobMonitoredEventArgs e)
		{
			performanceCounters.JobComplete();

			if (e.TerminationRequested)
			{
				terminationRequested = true;
			}
		}

		private void JobMonitoredRaised(object sender, JobMonitoredEventArgs e)
		{
			performanceCounters.StartTrackingJob();
		}

		private void JobNotMonitoredRaised(object sender, JobMonitoredEventArgs e)
		{
			performanceCounters.StopTrackingJob();
		}

		private void ResultRemovedRaised(object sender, EventArgs e)
		{
			performanceCounters.RemoveResult();
		}

		private void ResultAddedRaised(object sender, EventArgs e)
		{
			performanceCounters.AddResult();
		}

		#endregion
	}

	/// <summary>
	/// Creates jobs in the current AppDomain through a RemoteJobFactory held in a single
	/// AppDomainInfo.
	/// </summary>
	internal class LocalJobFactory : IJobFactory
	{
		#region Ctors
		private static readonly Log log = new Log();

		#region IJobFactory implementation

		/// <summary>
		/// The description is serialized to uncompressed XML and passed to the remote factory. The
		/// result is wrapped in AsyncJobDecorator when it implements IInternalAsyncJob, and in
		/// JobDecorator otherwise.
		/// </summary>
		public IInternalJob CreateJob(JobDescription jobDescription)
		{
			using (log.Block())
			{
				if (jobDescription == null)
				{
					throw new ArgumentNullException("jobDescription");
				}
				var assemblyName = TypeNameUtil.GetAssemblyName(jobDescription.TypeName);
				// Create the job using the remote job factory.
				var xmlJobDescription = JobDescription.ToUncompressedXml(jobDescription);
				var job = appDomainInfo.RemoteJobFactory.CreateJob(xmlJobDescription);
				if (job is IInternalAsyncJob)
				{
					return new AsyncJobDecorator((IInternalAsyncJob) job, appDomainInfo);
				}
				return new JobDecorator(job, appDomainInfo);
			}
		}
		#endregion

		public LocalJobFactory()
		{
			// The current domain's base directory is passed into the AppDomainInfo, so jobs are
			// built in this process's own domain.
			appDomainInfo = new AppDomainInfo(AppDomain.CurrentDomain, null
								, new RemoteJobFactory("MySession"), "ValteMex.Orion.Collector",
								AppDomain.CurrentDomain.BaseDirectory);
		}
		#endregion

		#region Private Fields

		private AppDomainInfo appDomainInfo;

		#endregion
	}
}
