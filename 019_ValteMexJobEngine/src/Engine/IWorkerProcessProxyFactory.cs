/*
 * Builds a worker proxy from a concurrency limit, a plug-in assembly name, a worker configuration
 * and the service operation mode.
 */
using ValteMex.JobEngine.ServiceProcess;

namespace ValteMex.JobEngine.Engine
{
    internal interface IWorkerProcessProxyFactory
    {
        IWorkerProcessProxy CreateProxy(int maxConcurrentJobs, string assemblyName, WorkerConfiguration workerConfiguration, ServiceOperationMode operationMode);
    }
}
