namespace ValteMex.JobEngine
{
    /// <summary>
    /// The worker side of a running job: hands out the services registered for it.
    /// </summary>
    public interface IJobExecutionHost
    {
        T GetHostService<T>();

        /// <summary>
        /// Asks the engine to end the worker that runs the job once the job has finished.
        /// </summary>
        void RequestTermination();
    }
}
