/*
 * Creates WCF proxies to shared worker processes, reusing one worker controller for each distinct
 * worker configuration. CreateProxyWithRetries gets a controller from GetOrCreateWorkerController,
 * then builds the worker proxy through the injected delegate, retrying on shutdown and
 * communication failures. Controllers live in a dictionary guarded by syncRoot and leave it either
 * when they raise WorkerControllerTerminated or when their worker reports it is shutting down, so
 * the next request starts a new one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;

using ValteMex.Logging;
using ValteMex.JobEngine.ServiceProcess;
using ValteMex.JobEngine.WorkerProcess;

namespace ValteMex.JobEngine.Engine
{
	internal class SharedWorkerProcessWCFProxyFactory : WorkerProcessProxyFactoryBase, IWorkerProcessProxyFactory
	{
		/// <summary>
		/// The two provider delegates decide how controllers and worker proxies are built; the
		/// public constructor supplies WCF implementations.
		/// </summary>
		public delegate IWorkerControllerProxy WorkerControllerProvider(WorkerConfiguration workerConfiguration,
			ServiceOperationMode operationMode);

		public delegate IWorkerProcessProxyWithShadowCacheCleanup WorkerProxyProvider(
			IWorkerControllerProxy controllerProxy,
			int maxConcurrentJob,
			string assemblyName,
			WorkerConfiguration workerConfiguration);

		/// <summary>
		/// Allowed failed passes before giving up; the loop below permits up to four attempts in
		/// total.
		/// </summary>
		public const int MaxRetryCount = 3;

		private readonly Log log = new Log();

		private readonly object syncRoot = new object();
		private readonly WorkerControllerProvider workerControllerProvider;
		private readonly WorkerProxyProvider proxyProvider;

		private readonly Dictionary<string, IWorkerControllerProxy> workerControllerProxies;

		public SharedWorkerProcessWCFProxyFactory(IPluginStore store)
			: this(store,
				(workerConfiguration, operationMode) =>
					new WorkerControllerWCFProxy(workerConfiguration, operationMode, "shared_worker"),
				(workerController, maxConcurrentJob, assemblyName, workerConfiguration) =>
					new SharedWorkerProcessWCFProxy(workerController, maxConcurrentJob, assemblyName, workerConfiguration))
		{
		}

		internal SharedWorkerProcessWCFProxyFactory(IPluginStore store,
			WorkerControllerProvider workerControllerProvider,
			WorkerProxyProvider proxyProvider)
			: base(store)
		{
			if (workerControllerProvider == null) throw new ArgumentNullException("workerControllerProvider");
			if (proxyProvider == null) throw new ArgumentNullException("proxyProvider");

			this.workerControllerProvider = workerControllerProvider;
			this.proxyProvider = proxyProvider;
			workerControllerProxies = new Dictionary<string, IWorkerControllerProxy>();
		}

		protected override IWorkerProcessProxyWithShadowCacheCleanup CreateProxyInternal(int maxConcurrentJob,
			string assemblyName, WorkerConfiguration workerConfiguration, ServiceOperationMode operationMode)
		{
			return CreateProxyWithRetries(maxConcurrentJob, assemblyName, workerConfiguration, operationMode);
		}

		private IWorkerProcessProxyWithShadowCacheCleanup CreateProxyWithRetries(int maxConcurrentJob, string assemblyName,
			WorkerConfiguration workerConfiguration, ServiceOperationMode operationMode)
		{
			IWorkerControllerProxy controllerProxy = null;
			IWorkerProcessProxyWithShadowCacheCleanup workerProxy = null;
			int retryCount = 0;

			bool needReconnect = false;

			do
			{
				try
				{
					// Reset on every pass so only the latest failure triggers a reconnect.
					needReconnect = false;
					controllerProxy = GetOrCreateWorkerController(workerConfiguration, operationMode);
					workerProxy = proxyProvider(controllerProxy, maxConcurrentJob, assemblyName, workerConfiguration);
				}
				catch (WorkerShuttingDownException)
				{
					// A shutting-down worker cannot take new jobs, so its controller is dropped
					// from the cache and terminated, and the next pass creates a fresh one.
					if (controllerProxy != null)
					{
						log.WarnFormat("Worker process {0} is shutting down. Need to start new process.", controllerProxy.ProcessId);
						RemoveWorkerController(controllerProxy);
						controllerProxy.Terminate();
						controllerProxy = null;
					}
				}
				catch (CommunicationException e)
				{
					// The process id is logged as 0 when the failure happened before any
					// controller existed.
					log.WarnFormat("Worker process {0} communication failed. Attempting retry. {1}",
						controllerProxy != null ? controllerProxy.ProcessId : 0,
						e);
					needReconnect = true;
				}
				catch (Exception)
				{
					// Any other failure terminates an existing controller and rethrows; if no
					// controller was obtained, the exception is swallowed and the pass counts as a
					// retry.
					if (controllerProxy != null)
					{
						controllerProxy.Terminate();
						throw;
					}
				}

				// The count rises only on a failed pass. Passes 1 to 3 raise it to 1, 2 and 3 and
				// continue; a fourth failure makes it 4, which is greater than 3 and throws.
				if (workerProxy == null && ++retryCount > MaxRetryCount)
				{
					throw new JobEngineCommunicationException();
				}

				// After a communication failure the same controller is kept but its channel is
				// aborted and reopened before the next pass.
				if (needReconnect && controllerProxy != null)
				{
					controllerProxy.Abort();
					controllerProxy.Connect();
				}
			} while (workerProxy == null);

			return workerProxy;
		}

		private IWorkerControllerProxy GetOrCreateWorkerController(WorkerConfiguration workerConfiguration, ServiceOperationMode operationMode)
		{
			lock (syncRoot)
			{
				// Workers with identical type, bitness, command line and arguments share one
				// controller; for example, Use64Bit true adds "True" to the key.
				string key = GetWorkerControllerKey(workerConfiguration);
				if (!workerControllerProxies.ContainsKey(key))
				{
					workerControllerProxies[key] = workerControllerProvider(workerConfiguration, operationMode);
					// Subscribing here ensures that a controller which terminates on its own is
					// removed from the cache.
					workerControllerProxies[key].WorkerControllerTerminated += OnWorkerControllerTerminated;
				}

				return workerControllerProxies[key];
			}
		}

		private void RemoveWorkerController(IWorkerControllerProxy workerController)
		{
			lock (syncRoot)
			{
				// Searches by reference to the controller, not by key, and copies the matches with
				// ToList because removing entries while enumerating the dictionary would throw.
				var removedItems = workerControllerProxies.Where(kvp => kvp.Value == workerController).ToList();

				foreach (var removedItem in removedItems)
				{
					removedItem.Value.WorkerControllerTerminated -= OnWorkerControllerTerminated;
					workerControllerProxies.Remove(removedItem.Key);
				}
			}
		}

		private static string GetWorkerControllerKey(WorkerConfiguration workerConfiguration)
		{
			return workerConfiguration.WorkerType
				+ workerConfiguration.Use64Bit.ToString()
				+ (workerConfiguration.CommandLine ?? String.Empty)
				+ (workerConfiguration.CommandArguments ?? String.Empty);
		}

		private void OnWorkerControllerTerminated(object sender, EventArgs eventArgs)
		{
			// If the sender is not a controller proxy, the cast gives null, which matches no
			// cached entry.
			RemoveWorkerController(sender as IWorkerControllerProxy);
		}
	}
}
