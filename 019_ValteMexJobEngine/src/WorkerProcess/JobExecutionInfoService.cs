/*
 * Holds a job's execution mode, fixed at construction, and exposes it through both the internal
 * and the public interfaces.
 */
namespace ValteMex.JobEngine.WorkerProcess
{
    internal class JobExecutionInfoService : IInternalJobExecutionInfoService, IJobExecutionInfoService
    {
        public JobExecutionInfoService(JobExecutionMode executionMode)
        {
            ExecutionMode = executionMode;
        }


        public JobExecutionMode ExecutionMode { get; private set; }

    }
}
