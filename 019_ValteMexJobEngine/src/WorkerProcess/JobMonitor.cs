using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using ValteMex.JobEngine.Configuration;
using ValteMex.Logging;

namespace ValteMex.JobEngine.WorkerProcess
{
    /// <summary>
    /// Monitors given jobs and their execution. Jobs can be excluded or included to the 
    /// monitoring list. Monitor sends signals to consumers when certain events occur.
    /// We use dedicated thread unlike Timers, because we want to avoid usage of system 
    /// threads, when a lot of jobs is tracked
    /// </summary>
    class JobMonitor : IJobMonitor
	{
		static readonly Log log = new Log();
		readonly TimeSpan MonitorFrequency;

	    Thread tracker;
        IActiveJobsJournal<ActiveJob> activeJobs;
		ManualResetEvent shutdown = new ManualResetEvent(false);
		/// <summary>
		/// Keys are the jobs under watch; the values are never read here.
		/// </summary>
		Dictionary<Guid, long> runningJobs = new Dictionary<Guid, long>();

		public JobMonitor(IActiveJobsJournal<ActiveJob> activeJobs)
		{
			if (activeJobs == null)
                throw new ArgumentNullException("activeJobs");

			this.MonitorFrequency = WorkerProcessSettings.GetSection().JobMonitoringPeriod;
			// The thread starts before activeJobs is assigned, so the first check must not come
			// before assignment; the first wait of MonitorFrequency normally covers this.
			this.tracker = new Thread(MonitorMain);
			this.tracker.Name = "JobMonitor";
			this.tracker.Start();

		    this.activeJobs = activeJobs;
		}

        public event JobAvailableEventHandler JobTimeout;

	    public event EventHandler<JobMonitoredEventArgs> JobMonitored;
	    public event EventHandler<JobMonitoredEventArgs> JobNotMonitored;

        /// <summary>
        /// Marks a job tracked by the monitor
        /// </summary>
        /// <param name="jobId">Job ID to track</param>
        public void StartTrackingJob(Guid jobId)
		{
			if (log.IsDebugEnabled)
                log.DebugFormat("Start tracking job {0}", jobId);

			lock (runningJobs)
				runningJobs.Add(jobId, 0);

			OnJobMonitored(new JobMonitoredEventArgs(jobId, false));
		}

		/// <summary>
		/// Removes a job from monitoring list
		/// </summary>
		/// <param name="jobId">Job ID to remove from monitoring</param>
		public void StopTrackingJob(Guid jobId)
		{
			if (log.IsDebugEnabled)
                log.DebugFormat("Stop tracking job {0}", jobId, false);

			lock (runningJobs)
				runningJobs.Remove(jobId);

			OnJobNotMonitored(new JobMonitoredEventArgs(jobId, false));
		}		

        /// <summary>
        /// Stops the monitoring thread
        /// </summary>
        public void Shutdown()
		{
			this.shutdown.Set();
			this.tracker.Join();
		}

		/// <summary>
		/// The main function of the thread, checks timeouts
		/// of the running jobs
		/// </summary>
		/// <param name="data">Unused</param>
		void MonitorMain(object data)
		{
			// Checks run once per MonitorFrequency until Shutdown sets the event.
			while (!this.shutdown.WaitOne(MonitorFrequency, false))
			{
				Guid[] tmpTracked;
				// Ids are copied under the lock so timeout handlers and tracking calls do not
				// block on, or change, the collection during the scan.
				lock (runningJobs)
				{
					tmpTracked = new Guid[runningJobs.Keys.Count];
					runningJobs.Keys.CopyTo(tmpTracked, 0);
				}

				// Shutdown is rechecked between jobs so a long list does not delay Join.
				for (int i = 0; i < tmpTracked.Length && !shutdown.WaitOne(0, false); i++)
				{
					var jobID = tmpTracked[i];
					this.ProcessRunningJob(jobID);

				}
			}
		}

		void ProcessRunningJob(Guid jobId)
		{
			ActiveJob job;
			if (!this.activeJobs.TryFindJob(jobId, out job))
			{
				lock (runningJobs)
				{
					// A job missing from the journal is only an error if it is still tracked; one
					// untracked since the copy was taken is ignored.
					if (runningJobs.ContainsKey(jobId))
						throw new InvalidOperationException(String.Format(CultureInfo.InvariantCulture,
                            "Job {0} was not found in the list of active jobs, although it is found in the list of running jobs", jobId));
				}
			}
			else if (job.State == JobState.Running && job.MaxRunTime != TimeSpan.Zero && job.StartTime + job.MaxRunTime < DateTime.UtcNow)
			{
				log.InfoFormat("Job {0} timeout after {1} ", jobId, job.MaxRunTime);
                //raise JobTimeout event for anyone who subscribed for it
                this.RaiseJobTimeout(job.JobId);
			}
		}

		void RaiseJobTimeout(Guid jobId)
		{
			if (this.JobTimeout != null)
                this.JobTimeout( this, new JobAvailableEventArgs(jobId));
		}

		void OnJobMonitored(JobMonitoredEventArgs e)
		{
			this.JobMonitored?.Invoke(this, e);
		}

		void OnJobNotMonitored(JobMonitoredEventArgs e)
		{
			this.JobNotMonitored?.Invoke(this, e);
		}

	}
}
