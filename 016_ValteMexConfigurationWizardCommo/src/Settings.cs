/*
 * Holds process-wide wizard settings. These are fixed defaults such as database names, service
 * timeouts and ports, plugin names taken from resources, and a few mutable static values that any
 * part of the process can set and read, such as command-line arguments and the application to
 * launch on exit.
 */
using System;
using ValteMex.Orion.Core.Strings;

namespace ValteMex.ConfigurationWizard.Common
{
    public static class Settings
    {
        private static string m_applicationToRunOnExit;
        /// <summary>
        /// Starts false, so nothing is launched on exit unless a caller sets it.
        /// </summary>
        private static Boolean m_runApplicationOnExit = false;
        private static string m_cmdArguments;

        public static string CmdArguments
        {
            get { return m_cmdArguments; }
            set { m_cmdArguments = value; }
        }


        public static string AllUnassignedText
        {
            get { return Resources.CWLIBCODE_VB1_11; }
        }

        public static int DefaultWebsitePort
        {
            // Evaluated on every read, so each access reads the registry again through
            // IsSimpleEvalMode; a lookup failure gives 80.
            get
            {
                // regular value is 80
                //  but in eval we are using 8787 to avoid a conflict with FSCapture
                return SWLicense.IsSimpleEvalMode() ? 8787 : 80;
            }
        }

        public static int DefaultSSLWebsitePort
        {
            get
            {
                //  default value for SSL is 443
                return 443;
            }
        }

        public static string DefaultDatabaseUser 
        {
            get { return "ValteMexOrionDatabaseUser"; }
        }

        public static string DefaultDatabaseName
        {
            get { return "ValteMexOrion"; }
        }

        /// <summary>
        /// Default wait for a service to reach a new state, used by ServiceHelper.StartService when
        /// no timeout is passed.
        /// </summary>
        public static TimeSpan ServiceStateChangeTimeout
        {
            get { return TimeSpan.FromSeconds(60); }
        }
        /// <summary>
        /// Ten-minute counterpart to ServiceStateChangeTimeout, for passing to the StartService
        /// overload that takes a timeout.
        /// </summary>
        public static TimeSpan LongServiceStateChangeTimeout
        {
            get { return TimeSpan.FromMinutes(10); }
        }

        public static string OrionModuleEngineServiceName
        {
            get { return "OrionModuleEngine"; }
        }

        public static string OrionCorePluginName
        {
            get { return Resources.CWLIBCODE_VB1_12; }
        }

        public static string OrionNpmPluginName
        {
            get { return Resources.CWLIBCODE_VB1_13; }
        }

        public static string ApplicationToRunOnExit
        {
            get { return m_applicationToRunOnExit; }
            set { m_applicationToRunOnExit = value; }
        }

        public static bool RunApplicationOnExit
        {
            get { return m_runApplicationOnExit; }
            set { m_runApplicationOnExit = value; }
        }
    }
}
