/*
 * The part of the worker that a running job sees: services looked up by type, and a request to
 * terminate.
 */
namespace ValteMex.JobEngine.WorkerProcess
{
    internal interface IInternalJobExecutionHost
    {
        T GetHostService<T>();

        void RequestTermination();
    }
}
