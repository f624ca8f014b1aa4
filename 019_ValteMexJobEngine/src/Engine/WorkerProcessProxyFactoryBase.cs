/*
 * Base for worker proxy factories. CreateProxy checks that the plugin assembly is in the store,
 * lets the subclass build the proxy, and then wires the proxy's error callback to
 * OnErrorClearWorkerShadowCopy. That method queues the shadow-copy cache folder on a
 * DelayedOperationExecutor, which later deletes the folder and all its contents.
 */
using System;
using System.IO;

using ValteMex.Logging;
using ValteMex.JobEngine.ServiceProcess;

namespace ValteMex.JobEngine.Engine
{
	internal abstract class WorkerProcessProxyFactoryBase
	{
		private readonly Log log = new Log();
		private readonly IPluginStore store;
		private readonly DelayedOperationExecutor<string> shadowCacheCleanerExecutor;

		protected WorkerProcessProxyFactoryBase(IPluginStore store)
		{
			if (store == null) throw new ArgumentNullException("store");

			this.store = store;

			// The folder path itself serves as the item key for the delayed executor.
			shadowCacheCleanerExecutor = new DelayedOperationExecutor<string>(
				"ClearShadowCopyCache", log, DeleteCacheFolder, folderPath => folderPath);
		}

		public IWorkerProcessProxy CreateProxy(int maxConcurrentJobs, string assemblyName, WorkerConfiguration workerConfiguration,
			ServiceOperationMode operationMode)
		{
			// A plugin missing from the store fails here, before any worker process is contacted.
			if (!store.Contains(assemblyName)) throw new MissingPluginException(assemblyName);

			IWorkerProcessProxyWithShadowCacheCleanup workerProcessProxy = CreateProxyInternal(maxConcurrentJobs, assemblyName,
				workerConfiguration, operationMode);

			// Attached after the subclass builds the proxy, so every proxy from any factory
			// reports cache errors the same way.
			workerProcessProxy.CallbackOnErrorClearShadowCopy = OnErrorClearWorkerShadowCopy;

			return workerProcessProxy;
		}

		protected IPluginStore PluginStore
		{
			get { return store; }
		}

		protected abstract IWorkerProcessProxyWithShadowCacheCleanup CreateProxyInternal(int maxConcurrentJobs, string assemblyName,
			WorkerConfiguration workerConfiguration, ServiceOperationMode operationMode);

		protected void OnErrorClearWorkerShadowCopy(string shadowCopyCache)
		{
			shadowCacheCleanerExecutor.AddItemForProcessing(shadowCopyCache);
		}

		private static void DeleteCacheFolder(string folderPath)
		{
			// A folder that has already been removed is skipped instead of raising
			// DirectoryNotFoundException; the delete is recursive.
			if (Directory.Exists(folderPath))
			{
				Directory.Delete(folderPath, true);
			}
		}
	}
}
