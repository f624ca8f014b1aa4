/*
 * Event data that pairs an active job snapshot with the exception raised while dispatching it. The
 * constructor rejects null for either, so both properties are always non-null.
 */
using System;

namespace ValteMex.JobEngine.Engine
{
	internal class DispatchErrorEventArgs : EventArgs
	{
		public DispatchErrorEventArgs(ActiveJobSnapshot job, Exception e)
		{
			if (job == null)
			{
				throw new ArgumentNullException("job");
			}
			if (e == null)
			{
				throw new ArgumentNullException("e");
			}
			this.job = job;
			this.e = e;
		}
		public ActiveJobSnapshot Job
		{
			get { return job;}
		}

		public Exception Error
		{
			get { return e;}
		}

		private ActiveJobSnapshot job;
		private Exception e;
	}
}
