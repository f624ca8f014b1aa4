/*
 * A job that runs under the Begin/End asynchronous pattern: BeginExecute starts it and EndExecute
 * ends it.
 */
using System;

namespace ValteMex.JobEngine
{
    public interface IAsyncJob : IJob
    {
        IAsyncResult BeginExecute(IJobExecutionHost host, AsyncCallback callback, object stateObject);

        void EndExecute(IAsyncResult result);
    }
}
