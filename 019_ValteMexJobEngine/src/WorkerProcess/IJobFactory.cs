/*
 * Turns a job description into the internal job object that the worker runs.
 */
namespace ValteMex.JobEngine.WorkerProcess
{
    internal interface IJobFactory
    {
        IInternalJob CreateJob(JobDescription jobDescription);
    }
}
