namespace ValteMex.JobEngine.WorkerProcess
{
    /// <summary>
    /// A job as the worker runs it, whatever job interface the plug-in implements.
    /// </summary>
    internal interface IInternalJob
    {
        void Execute(IInternalJobExecutionHost host);

        void Cancel();
    }
}
