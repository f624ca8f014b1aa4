/*
 * Tracks one app domain together with its remote job factory and plugin assembly name, and counts
 * its running jobs with Interlocked operations. When the plugin folder exists, a FileSystemWatcher
 * reports DLL changes to a one-shot timer. Each change pushes the timer back, and when it finally
 * fires it raises PluginFolderUpdated carrying the assembly name. Dispose releases the watcher and
 * the timer but does not touch the app domain itself.
 */
#region Using Directives

using System;
using System.IO;
using System.Threading;

using ValteMex.Logging;
#endregion

namespace ValteMex.JobEngine.WorkerProcess
{
    internal class AppDomainInfo : IDisposable
    {
        private static readonly Log log = new Log();

        private           bool                disposed;
        private readonly  AppDomain           appDomain;
        private readonly  IRemoteJobFactory   remoteJobFactory;
        private readonly  string              pluginAssemblyName;
        private readonly  string              pluginRootFolder;
        private           FileSystemWatcher   watcher;
        /// <summary>
        /// Created only together with the watcher. It starts disabled, because both its due time
        /// and its period are Timeout.Infinite.
        /// </summary>
        private           Timer               timer;

        public event EventHandler<PluginFolderChangedEventArgs> PluginFolderUpdated;
        /// <summary>
        /// A public field, but every access here goes through Interlocked, so callers should use
        /// the methods and the property rather than the field.
        /// </summary>
        public           long                                              runningJobs = 0;

        public AppDomainInfo(AppDomain appDomain, IDisposable resolver, IRemoteJobFactory remoteJobFactory, string pluginAssemblyName, string pluginRootFolder)
        {
            using (log.Block())
            {
                if (null == appDomain)
                {
                    throw new ArgumentNullException("appDomain");
                }

                if (null == remoteJobFactory)
                {
                    throw new ArgumentNullException("remoteJobFactory");
                }

                if (null == pluginAssemblyName)
                {
                    throw new ArgumentNullException("pluginAssemblyName");
                }

                if (null == pluginRootFolder)
                {
                    throw new ArgumentNullException("pluginRootFolder");
                }

                this.appDomain          = appDomain;
                this.remoteJobFactory   = remoteJobFactory;
                this.pluginAssemblyName = pluginAssemblyName;
                this.pluginRootFolder   = pluginRootFolder;

                // If the folder is missing, no watcher or timer exists and PluginFolderUpdated is
                // never raised.
                if (Directory.Exists(pluginRootFolder))
                {
                    this.watcher        = new FileSystemWatcher();
                    watcher.Path        = this.pluginRootFolder;
                    // The trailing "*" also matches names continuing after ".dll", such as
                    // "x.dll.config".
                    watcher.Filter      = "*.dll*";
                    watcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.LastWrite;
                    watcher.Created     += new FileSystemEventHandler(this.OnDirectoryChanged);
                    watcher.Deleted     += new FileSystemEventHandler(this.OnDirectoryChanged);
                    watcher.Changed     += new FileSystemEventHandler(this.OnDirectoryChanged);
                    watcher.EnableRaisingEvents = true;
                    timer               = new Timer(OnPluginFolderChanged, null, Timeout.Infinite, Timeout.Infinite);
                }
            }
        }

        public AppDomain AppDomain
        {
            get { return appDomain; }
        }

        public IRemoteJobFactory RemoteJobFactory
        {
            get { return remoteJobFactory; }
        }

        public string PluginAssemblyName
        {
            get { return pluginAssemblyName; }
        }

        public long RunningJobs
        {
            // Interlocked.Read gives an atomic 64-bit read, even on 32-bit processes.
            get  { return Interlocked.Read(ref runningJobs); }
        }
        public void IncreaseRunningJob()
        {
            Interlocked.Increment(ref runningJobs);
        }
        public void DecreaseRunningJob()
        {
            Interlocked.Decrement(ref runningJobs);
        }
        public bool Disposed
        {
            get { return disposed; }
        }

        public void Dispose()
        {
            using (log.Block())
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
        }

        ~AppDomainInfo()
        {
            Dispose(false);
        }

        void Dispose(bool disposing)
        {
            // Only an explicit Dispose releases the watcher and timer, because the finalizer path
            // does nothing. The disposed flag makes repeated calls harmless.
            if (disposing && !disposed)
            {
                if (watcher != null)
                {
                    watcher.Dispose();
                    watcher = null;
                }

                if (timer != null)
                {
                    timer.Dispose();
                    timer = null;
                }

                disposed = true;
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread from the timer, so subscribers are invoked off the
        /// watcher's thread, once per quiet period after a burst.
        /// </summary>
        private void OnPluginFolderChanged(object state)
        {
            using (log.Block())
            {
                PluginFolderChangedEventArgs e = new PluginFolderChangedEventArgs(pluginAssemblyName);

                // The delegate is copied to a local so that an unsubscribe between the null check
                // and the call cannot cause a null reference.
                EventHandler<PluginFolderChangedEventArgs> handler = PluginFolderUpdated;
                if (handler != null)
                {
                    handler(this, e);
                }
            }
        }

        private void OnDirectoryChanged(object sender, FileSystemEventArgs e)
        {
            using (log.Block())
            {
                if (log.IsDebugEnabled)
                {
                    log.DebugFormat("File change detected: {0}", e.ChangeType);
                }

                // Each event pushes the timer 500 ms ahead, so a burst gives one PluginFolderUpdated.
                Timer t = timer;
                // The field is read once into t, so Dispose setting it to null cannot be seen
                // between this check and Change.
                if (t != null)
                {
                    t.Change(500, Timeout.Infinite);
                }
            }
        }
    }
}
