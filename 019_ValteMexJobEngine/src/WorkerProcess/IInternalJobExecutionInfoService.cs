/*
 * Worker-internal name for the job execution information service; it adds no members.
 */
namespace ValteMex.JobEngine.WorkerProcess
{
    internal interface IInternalJobExecutionInfoService : IJobExecutionInfoService
    {
    }
}
