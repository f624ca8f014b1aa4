/*
 * Carries the id of a monitored job and whether its termination was requested; both values are
 * fixed at construction and read-only afterwards.
 */
using System;

namespace ValteMex.JobEngine
{
	internal class JobMonitoredEventArgs : EventArgs 
	{
		private Guid jobId;
		private bool terminationRequested;

		public JobMonitoredEventArgs(Guid jobId, bool terminationRequested) 
		{
			this.jobId = jobId;
			this.terminationRequested = terminationRequested;
		}

		public Guid JobId 
		{
			get {return jobId;}
		}

		public bool TerminationRequested
		{
			get {return terminationRequested;}
		}
	}
}
