/*
 * Immutable event data holding a scheduled job's id and a progress string; neither value is
 * validated, so Progress may be null.
 */
namespace ValteMex.JobEngine
{
	using System;
	public class JobProgressEventArgs : EventArgs
	{
		public JobProgressEventArgs(Guid scheduledJobId, string progress)
		{
			this.scheduledJobId = scheduledJobId;
			this.progress = progress;
		}

		public Guid Id
		{
			get { return scheduledJobId; }
		}

		public string Progress
		{
			get { return progress; }
		}

		private Guid scheduledJobId;
		private string progress;
	}
}
