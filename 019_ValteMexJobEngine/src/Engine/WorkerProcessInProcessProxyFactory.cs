/*
 * Builds in-process proxies for native workers and arranges delayed unloading of app domains
 * reported on error. Each proxy gets OnErrorAppDomainUnload as its callback. That callback queues
 * the domain on one DelayedOperationExecutor shared by every proxy from this factory, and the
 * executor later runs UnloadAppDomain, naming items by FriendlyName.
 */
using System;
using ValteMex.Logging;
using ValteMex.JobEngine.ServiceProcess;

namespace ValteMex.JobEngine.Engine
{
    internal class WorkerProcessInProcessProxyFactory : WorkerProcessProxyFactoryBase, IWorkerProcessProxyFactory
    {
        private readonly DelayedOperationExecutor<AppDomain> appDomainUnloadExecutor;
        private readonly Log log = new Log();

        public WorkerProcessInProcessProxyFactory(IPluginStore store)
            : base(store)
        {
            appDomainUnloadExecutor = new DelayedOperationExecutor<AppDomain>("UnloadAppDomain", log, UnloadAppDomain, x => x.FriendlyName);
        }
        
        protected override IWorkerProcessProxyWithShadowCacheCleanup CreateProxyInternal(int maxConcurrentJobs, string assemblyName, WorkerConfiguration workerConfiguration, ServiceOperationMode operationMode)
        {
            // Guards direct callers, since WorkerProcessAgentProxyFactory sends only native,
            // non-64-bit configurations here.
            if (workerConfiguration.WorkerType != WorkerType.Native)
                throw new InvalidOperationException("In process worker can by used only for native workers.");
                
            var result = new WorkerProcessInProcessProxy(maxConcurrentJobs, assemblyName, operationMode, PluginStore);
            result.CallbackOnErrorAppDomainUnload = OnErrorAppDomainUnload;
            return result;
        }

        protected void OnErrorAppDomainUnload(AppDomain domain)
        {
            appDomainUnloadExecutor.AddItemForProcessing(domain);
        }

        private static void UnloadAppDomain(AppDomain domain)
        {
            try
            {
                // AppDomainUnloadedException means the domain is already unloaded, so it is
                // swallowed.
                AppDomain.Unload(domain);
            }
            catch (AppDomainUnloadedException)
            {
            }
        }
    }
}
