/*
 * Chooses how a worker for a plugin assembly is hosted. After confirming the plugin store holds
 * the assembly, it hands creation to the shared worker factory or to the in-process factory. Both
 * inner factories are built once in the constructor over the same store and reused for every call.
 */
using System;
using ValteMex.JobEngine.ServiceProcess;

namespace ValteMex.JobEngine.Engine
{
    internal class WorkerProcessAgentProxyFactory : IWorkerProcessProxyFactory
    {
        private readonly IPluginStore store;
        private readonly WorkerProcessInProcessProxyFactory workerProcessInProcessProxyFactory;
        private readonly SharedWorkerProcessWCFProxyFactory workerProcessSharedWorkerProxyFactory;

        public WorkerProcessAgentProxyFactory(IPluginStore store)
        {
            if (store == null)
                throw new ArgumentNullException("store");

            this.store = store;
            workerProcessInProcessProxyFactory = new WorkerProcessInProcessProxyFactory(store);
            workerProcessSharedWorkerProxyFactory = new SharedWorkerProcessWCFProxyFactory(store);
        }

        public IWorkerProcessProxy CreateProxy(int maxConcurrentJobs, string assemblyName,
                                               WorkerConfiguration workerConfiguration, ServiceOperationMode operationMode)
        {
            if (!store.Contains(assemblyName))
                throw new MissingPluginException(assemblyName);

            // For example, a native worker with Use64Bit false goes to the in-process factory. A
            // 64-bit native worker, or any non-native type, goes to the shared factory, so the
            // in-process factory's native-only check isn't reached from here.
            if (workerConfiguration.Use64Bit || workerConfiguration.WorkerType != WorkerType.Native)
            {
                return workerProcessSharedWorkerProxyFactory.CreateProxy(maxConcurrentJobs, assemblyName,
                                                                         workerConfiguration, operationMode);
            }

            return workerProcessInProcessProxyFactory.CreateProxy(maxConcurrentJobs, assemblyName,
                                                                  workerConfiguration, operationMode);
        }
    }
}
