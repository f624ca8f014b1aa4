using System;

namespace ValteMex.JobEngine.WorkerProcess
{
	/// <summary>
	/// A object enclosing a certain IInternalAsyncJobInstance, which does everything
	/// what IInternalAsyncJobInstance does and furthermore, it manages the running
	/// jobs for a given AppDomain.
	/// </summary>
	partial class AsyncJobDecorator : MarshalByRefObject, IInternalAsyncJob
	{
		readonly IInternalAsyncJob original;
		readonly AppDomainInfo appDomain;
		AsyncCallback callersCallback;
        readonly object syncRoot = new object();


		/// <summary>
		/// Instantiate a <see cref="AsyncJobDecorator"/>.
		/// </summary>
		/// <param name="original">The original object that does the background execution.</param>
		/// <param name="appDomain">The AppDomain object that it is running in.</param>
		public AsyncJobDecorator(IInternalAsyncJob original, AppDomainInfo appDomain)
		{
			if (original == null)
				throw new ArgumentNullException("original");

			if (appDomain == null)
				throw new ArgumentNullException("appDomain");

			this.original = original;
			this.appDomain = appDomain;
		}

		#region IInternalAsyncJobInstance Members

		public IAsyncResult BeginExecute(IInternalJobExecutionHost host, AsyncCallback callback, object stateObject)
		{
		    lock (syncRoot)
		    {
		        // Only one execution at a time; the stored callback doubles as the in-progress
		        // flag.
		        if (callersCallback != null)
		            throw new InvalidOperationException("This AsyncJobDecorator already has an execution in progress.");

                this.callersCallback = callback;
                this.appDomain.IncreaseRunningJob();
                // The inner job reports to OnJobFinished, so the running-job count is always
                // lowered before the caller is told.
                try
                {
                    return this.original.BeginExecute(host, OnJobFinished, stateObject);
                }
                catch
                {
                    if (this.callersCallback != null)
                    {
                        this.appDomain.DecreaseRunningJob();
                        this.callersCallback = null;
                    }
                    throw;
                }
		    }
		}

		void OnJobFinished(IAsyncResult result)
		{
            lock (syncRoot)
            {
                this.appDomain.DecreaseRunningJob();

                // Perform the call so that the job is not assigned to this app domain.
                this.callersCallback(result);
                // Cleared under the same lock after the callback, so a new BeginExecute is refused
                // until the caller has been notified.
                this.callersCallback = null;
            }
        }

		public void EndExecute(IAsyncResult result)
		{
			this.original.EndExecute(result);
		}

		public void Cancel()
		{
			this.original.Cancel();
		}
		#endregion
	}
}
