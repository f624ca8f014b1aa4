/*
 * Supplies the job engine's environment settings: the operation mode is always Full, the data
 * directories come from app settings handed to the base class, and the package type is read from
 * the registry once at construction. A timer then re-reads the package type on a thread-pool
 * thread and overwrites the cached value, so GetPackageType returns whatever the last read
 * produced. Dispose stops that timer.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using System.Security.Principal;
using System.Collections.Specialized;
using System.Net.NetworkInformation;
using System.ServiceProcess;

using ValteMex.JobEngine.Configuration;
using System.Threading;
using ValteMex.JobEngine.ServiceProcess;
using ValteMex.Logging;
using Environment = System.Environment;
using Microsoft.Win32;

namespace ValteMex.JobEngine
{
    /// <inheritdoc />
    /// <summary>
    /// Configuration class for worker process and job engine environments.
    /// </summary>
    public class JobEngineEnvironment : JobEngineEnvironmentBase, IJobEngineEnvironment, IOrionPackageTypeProvider
    {
        public ServiceOperationMode OperationMode { get { return ServiceOperationMode.Full; } }

        /// <summary>
        /// Refresh timer created in the constructor and released by Dispose.
        /// </summary>
        private Timer timerOrionPackageType;
        /// <summary>
        /// Cached result of the last registry read; the timer callback writes it without locking.
        /// </summary>
        private PackageType packageType;

        public PackageType GetPackageType()
        {
            return packageType;
        }

        /// <summary>
        /// Default construction pulls setting from the app.config file and JobEngine
        /// configuration section.
        /// </summary>
        public JobEngineEnvironment()
            : this(ConfigurationManager.AppSettings, JobEngineSettings.GetSection())
        {
        }

        private readonly Log log = new Log();

        public JobEngineEnvironment(NameValueCollection appSettings, JobEngineSettings settings)
            : base(appSettings["RootDataDirectory"], appSettings["DataDirectory"])
        {
            if (settings == null)
                throw new ArgumentNullException("settings");
          
            packageType = RegistrySettings.OrionPackageType();

            // The interval is used both as the first delay and as the period, so with a
            // five-minute interval the registry is re-read at five, ten, fifteen minutes after
            // construction, and so on.
            TimeSpan period = settings.CheckOrionPackageInterval;
            timerOrionPackageType = new Timer(GetOrionPackageType, null, period, period);
        }

        protected override string AppFolderName
        {
            get { return @"ValteMex\JobEngine.v2"; }
        }

        private void GetOrionPackageType(object state)
        {
            log.Trace("GetOrionPackageType start: Checking Registry... ");
            packageType = RegistrySettings.OrionPackageType();
            log.TraceFormat("GetOrionPackageType end: Package type is {0}... ", packageType);
        }
        /// <summary>
        /// Releases the refresh timer whatever the value of disposing; setting the field to null
        /// makes a second call do nothing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (timerOrionPackageType != null)
            {
                timerOrionPackageType.Dispose();
                timerOrionPackageType = null;
            }
        }
    }
}
