namespace ValteMex.JobEngine
{
    /// <summary>
    /// A job that reaches the engine's services (result storage, progress, its description)
    /// through the execution host.
    /// </summary>
    public interface IJob2 : IJob
    {
        void Execute(IJobExecutionHost host);
    }
}
