using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;

namespace ValteMex.JobEngine.IO
{
    /// <summary>
    /// Shared folder paths, each computed on first access and then cached. The lazy initialisation
    /// takes no lock, but every caller computes the same value.
    /// </summary>
    public class WellKnownLocations
    {
        #region Fields

        private static string agentDispatcherRoot;
        private static string thresholdStreamTempRoot;
        private static string workershadowCopyCache;
        private static string jobStatesRoot;
        private static string shadowCopyCacheRoot;
        
        #endregion

        #region Properties

        public static string AgentDispatcherRoot
        {
            get
            {
                if (string.IsNullOrEmpty(agentDispatcherRoot))
                {
                    // Need to specify ALLUSERS for it to be a shared directory between users of différent accounts
                    // For example, the job engine (running as SYSTEM) and the IDSRV (probably running as VALTEMEX_ADMINISTRATOR)
                    agentDispatcherRoot =
                        Path.Combine(
                            Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                            "ValteMex\\JobEngine.v2\\ThresholdStreams\\AgentDispatcher");
                }
                return agentDispatcherRoot;
            }
        }

        public static string ThresholdStreamTempRoot
        {
            get
            {
                if (string.IsNullOrEmpty(thresholdStreamTempRoot))
                {
                    // Need to specify ALLUSERS for it to be a shared directory between users of différent accounts
                    // For example, the job engine (running as SYSTEM) and the IDSRV (probably running as VALTEMEX_ADMINISTRATOR)
                    thresholdStreamTempRoot =
                        Path.Combine(
                            Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                            "ValteMex\\JobEngine.v2\\ThresholdStreams\\Temp");
                }
                return thresholdStreamTempRoot;
            }
        }

        /// <summary>
        /// This cache is per process: the path lives in the current user's temp folder and includes
        /// the process id, so concurrent worker processes do not share it.
        /// </summary>
        public static string WorkerShadowCopyCache
        {
            get
            {
                if (string.IsNullOrEmpty(workershadowCopyCache))
                {
                    workershadowCopyCache = Path.Combine(Path.GetTempPath(),
                                                         string.Format(CultureInfo.InvariantCulture,
                                                                       "ValteMex\\JobEngine.v2\\ShadowCopyCache-{0}",
                                                                       Process.GetCurrentProcess().Id));
                }
                return workershadowCopyCache;
            }
        }

        public static string JobStatesRoot
        {
            get
            {
                if (string.IsNullOrEmpty(jobStatesRoot))
                {
                    // Need to specify ALLUSERS for it to be a shared directory between users of différent accounts
                    // For example, the job engine (running as SYSTEM) and the IDSRV (probably running as VALTEMEX_ADMINISTRATOR)
                    jobStatesRoot =
                        Path.Combine(
                            Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                            "ValteMex\\JobEngine.v2\\JobStates");
                }
                return jobStatesRoot;
            }
        }

        /// <summary>
        /// Folder of the workers' shadow copy caches; the workers' own temporary folder unless set.
        /// </summary>
        public static string ShadowCopyCacheRoot
        {
            get { return string.IsNullOrEmpty(shadowCopyCacheRoot) ? WorkerShadowCopyCache : shadowCopyCacheRoot; }
            set { shadowCopyCacheRoot = value; }
        }

        /// <summary>
        /// Data folder of the running service, set when the service starts.
        /// </summary>
        public static string RootDataDirectory { get; set; }

        #endregion

        public static string GetWorkerShadowCopyCache(string workerIdentifier)
        {
            return Path.Combine(ShadowCopyCacheRoot, workerIdentifier);
        }
    }
}
