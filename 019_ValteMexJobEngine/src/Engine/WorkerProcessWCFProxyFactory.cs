/*
 * Builds WCF worker proxies for plugins found in the plugin store, and cleans up the shadow-copy
 * directories that failing workers report. CreateProxy gives each proxy a callback into this
 * factory. The callback queues a directory and starts a timer if none is running. The timer
 * retries deleting every queued directory every 30 seconds, keeps any that still fail, and
 * disposes itself once the queue is empty. The queue list doubles as the lock that guards both the
 * list and the timer field.
 */
using System;
using System.Collections.Generic;
using ValteMex.JobEngine.WorkerProcess;
using System.Threading;
using System.IO;
using ValteMex.JobEngine.ServiceProcess;


namespace ValteMex.JobEngine.Engine
{
    class WorkerProcessWCFProxyFactory : IWorkerProcessProxyFactory
    {
        readonly string shadowCopyCacheRoot;
        readonly IPluginStore store;
        private Timer clearShadoCopyTimer;

        private readonly Logging.Log log = new ValteMex.Logging.Log();

        private List<string> clearShadowCopy = new List<string>();

        public WorkerProcessWCFProxyFactory(string shadowCopyCacheRoot, IPluginStore store)
        {
            if (shadowCopyCacheRoot == null)
            {
                throw new ArgumentNullException("shadowCopyCacheRoot");
            }

            if (store == null)
            {
                throw new ArgumentNullException("store");
            }

            this.shadowCopyCacheRoot = shadowCopyCacheRoot;
            this.store = store;
        }

        /// <summary>
        /// Throws MissingPluginException before any proxy is built when the store lacks the
        /// assembly.
        /// </summary>
        public IWorkerProcessProxy CreateProxy(int maxConcurrentJob, string assemblyName, WorkerConfiguration workerConfiguration, ServiceOperationMode operationMode)
        {
            if (!store.Contains(assemblyName))
            {
                throw new MissingPluginException(assemblyName);
            }

            WorkerProcessWCFProxy workerProxy = 
                new WorkerProcessWCFProxy(shadowCopyCacheRoot, maxConcurrentJob, assemblyName, workerConfiguration.Use64Bit);

            workerProxy.CallbackOnErrorClearShadowCopy = OnErrorClearWorkerShadowCopy;

            return workerProxy;

        }

        /// <summary>
        /// May be called from several proxies' error paths at once. The first queued directory
        /// starts the timer with a 5 second delay; later ones only join the queue.
        /// </summary>
        void OnErrorClearWorkerShadowCopy(string shadowCopyCache)
        {
            lock (clearShadowCopy)
            {
                clearShadowCopy.Add(shadowCopyCache);
                if (clearShadoCopyTimer == null)
                {
                    clearShadoCopyTimer = new Timer(ClearShadowCopyCallback, null, 5 * 1000, 30 * 1000);
                }
            }
        }

        void ClearShadowCopyCallback(object state)
        {
            lock (clearShadowCopy)
            {
                List<string> toRemove = new List<string>();
                clearShadowCopy.ForEach(n =>
                {
                    try
                    {
                        // A directory that no longer exists counts as removed, so it leaves the
                        // queue without an error.
                        if (Directory.Exists(n))
                            Directory.Delete(n, true);
                        toRemove.Add(n);
                    }
                    catch (Exception e)
                    {
                        log.Warn(string.Format("Can't remove directory {0}", n), e);
                    }
                });

                // Removal happens after the ForEach because List.ForEach throws if the list is
                // modified while it runs.
                toRemove.ForEach(n => clearShadowCopy.Remove(n));

                // Disposing and nulling under the same lock lets the next error callback start a
                // fresh timer.
                if (clearShadowCopy.Count == 0 && clearShadoCopyTimer != null)
                {
                    clearShadoCopyTimer.Dispose();
                    clearShadoCopyTimer = null;
                }
            }
        }
    } // WorkerProcessWCFProxyFactory
}
