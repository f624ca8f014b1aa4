/*
 * Host service that tells a running job its JobExecutionMode.
 */
namespace ValteMex.JobEngine
{
    public interface IJobExecutionInfoService
    {
        JobExecutionMode ExecutionMode { get; }
    }
}
