namespace ValteMex.JobEngine.WorkerProcess
{
    /// <summary>
    /// Creates the plug-in's own job object.
    /// </summary>
    internal interface IPluginJobFactory
    {
        object CreateJob(JobDescription configuration);
    }
}
