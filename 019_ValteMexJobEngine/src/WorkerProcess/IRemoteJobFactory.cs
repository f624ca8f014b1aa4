namespace ValteMex.JobEngine.WorkerProcess
{
    /// <summary>
    /// Creates jobs inside the application domain of their plug-in from the job description XML.
    /// </summary>
    internal interface IRemoteJobFactory
    {
        IInternalJob CreateJob(string serializedJobDescription);
    }
}
