using System;
using System.Threading;

namespace ValteMex.JobEngine.WorkerProcess
{
	partial class AsyncJobDecorator
	{
		/// <summary>
		/// Runs the asynchronous job to its end on the calling thread.
		/// </summary>
		public void Execute(IInternalJobExecutionHost host)
		{
			using (var finished = new ManualResetEvent(false))
			{
				IAsyncResult result = BeginExecute(host, n => finished.Set(), null);
				finished.WaitOne();
				EndExecute(result);
			}
		}
	}
}
