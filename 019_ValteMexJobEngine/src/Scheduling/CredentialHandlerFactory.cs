using ValteMex.JobEngine.Configuration;
using ValteMex.JobEngine.Security;
using ValteMex.Logging;

namespace ValteMex.JobEngine.Scheduling
{
    /// <summary>
    /// The engine's own credential handler: the shared engine certificate, or the local key
    /// container when certificate based protection is turned off.
    /// </summary>
    internal static class CredentialHandlerFactory
    {
        private static readonly Log log = new Log();

        public static ICredentialHandler Create()
        {
            if (JobSchedulerSettings.GetSection().CertificateBasedProtection)
            {
                log.Info("Using certificate for credentials protection");
                return new JobEngineCredentialHandler();
            }

            log.Info("Using local key container for credentials protection");
            return new LocalCredentialHandler();
        }
    }
}
