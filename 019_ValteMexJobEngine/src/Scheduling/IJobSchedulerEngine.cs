namespace ValteMex.JobEngine.Scheduling
{
    /// <summary>
    /// The local scheduler with its own lifetime: Start loads the stored jobs and begins
    /// dispatching them, Shutdown stops it.
    /// </summary>
    public interface IJobSchedulerEngine : IJobSchedulerInternal
    {
        void Start();

        void Shutdown();
    }
}
