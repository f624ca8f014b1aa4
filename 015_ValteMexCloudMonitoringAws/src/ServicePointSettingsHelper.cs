/*
 * Adds TLS 1.2 to the process-wide ServicePointManager.SecurityProtocol, keeping any protocols
 * already enabled. A static flag records that this has been done, so later calls on any instance
 * only log the current setting at verbose level.
 */
using System.Net;

using ValteMex.Logging;

namespace ValteMex.CloudMonitoring.Aws
{
    public class ServicePointSettingsHelper : IServicePointSettingsHelper
    {
        private static readonly Log Logger = new Log();
        /// <summary>
        /// Static, so shared by all instances; it is set only after the new protocol value has been
        /// assigned.
        /// </summary>
        private static bool _isSecurityProtocolsInitialized;

        public void SetSecurityProtocols()
        {
            if (_isSecurityProtocolsInitialized)
            {
                if (Logger.IsVerboseEnabled)
                {
                    Logger.VerboseFormat("Skipping setting security protocols. ServicePointManager.SecurityProtocol='{0}'",
                        ServicePointManager.SecurityProtocol);
                }

                return;
            }

            InitializeSecurityProtocols();
        }

        private static void InitializeSecurityProtocols()
        {
            Logger.Info("Setting security protocols to communicate with Amazon API");

            SecurityProtocolType securityProtocols = ServicePointManager.SecurityProtocol;
            Logger.DebugFormat("SecurityProtocol before '{0}'", securityProtocols);

            // The OR adds Tls12 without clearing existing flags, so a value of Tls11 becomes Tls11
            // plus Tls12.
            securityProtocols |= SecurityProtocolType.Tls12;

            Logger.DebugFormat("SecurityProtocol after '{0}'", securityProtocols);
            ServicePointManager.SecurityProtocol = securityProtocols;

            _isSecurityProtocolsInitialized = true;
        }
    }
}
