/*
 * The asynchronous form of a job: BeginExecute starts it and invokes the callback, then EndExecute
 * completes it.
 */
using System;

namespace ValteMex.JobEngine.WorkerProcess
{
    internal interface IInternalAsyncJob : IInternalJob
    {
        IAsyncResult BeginExecute(IInternalJobExecutionHost host, AsyncCallback callback, object stateObject);

        void EndExecute(IAsyncResult result);
    }
}
