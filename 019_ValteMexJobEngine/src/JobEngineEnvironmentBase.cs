/*
 * Resolves the folders the job engine uses on this machine. The root and data directories come
 * from the constructor, or are filled in lazily on first read from the common application data
 * folder and a folder name each subclass must supply. The extension and plugin folders sit beside
 * the executing assembly. Disposal follows the standard pattern, with an empty overridable hook.
 */
using System;
using System.IO;
using System.Reflection;
using ValteMex.Logging;

namespace ValteMex.JobEngine
{
    public abstract class JobEngineEnvironmentBase : IDisposable
    {
        public string Hostname { get; } = Environment.MachineName;
        protected abstract string AppFolderName { get; }

        private string dataDirectory;
        private string rootDataDirectory;

        /// <summary>
        /// Passing nulls defers both directories to the lazy defaults in the properties below.
        /// </summary>
        protected JobEngineEnvironmentBase() : this(null, null)
        {
        }

        /// <summary>
        /// Null or empty arguments are treated as unset and get replaced by defaults on first read.
        /// </summary>
        protected JobEngineEnvironmentBase(string rootDataDirectory, string dataDirectory)
        {
            this.rootDataDirectory = rootDataDirectory;
            this.dataDirectory = dataDirectory;
        }

        protected static string GetExecutingLocation()
        {
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }

        protected static string GetDefaultDataPath(string subfolder)
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), subfolder);
        }

        public string RootDataDirectory
        {
            get
            {
                // The default is computed once and then cached in the field, so AppFolderName is
                // read at most once here.
                if (string.IsNullOrEmpty(rootDataDirectory))
                {
                    rootDataDirectory = GetDefaultDataPath(AppFolderName);
                }

                return rootDataDirectory;
            }
        }

        public string DataDirectory
        {
            get
            {
                if (string.IsNullOrEmpty(dataDirectory))
                {
                    // The default is the Data subfolder of RootDataDirectory, so an explicit root
                    // with no explicit data directory still keeps data under that root.
                    dataDirectory = Path.Combine(RootDataDirectory, "Data");
                }

                return dataDirectory;
            }
        }

        public string ExtensionsDirectory
        {
            get
            {
                // This is recomputed on every read instead of being cached.
                var location = GetExecutingLocation();
                var extensionPath = Path.Combine(location, "Extensions");
                return extensionPath;
            }
        }

        public string PluginsDirectory
        {
            get
            {
                var location = GetExecutingLocation();
                var pluginsPath = Path.Combine(location, "Plugins");
                return pluginsPath;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Subclasses override this to release resources; the base class has none.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
