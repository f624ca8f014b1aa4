namespace ValteMex.JobEngine.WorkerProcess
{
    internal interface IAppDomainManager
    {
        /// <summary>
        /// The application domain that holds the plug-in assembly, created on first use.
        /// </summary>
        AppDomainInfo FindAppDomain(string assemblyName);
    }
}
