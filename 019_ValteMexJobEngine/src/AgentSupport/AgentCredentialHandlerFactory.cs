/*
 * Chooses how agent credentials are protected. Create checks the device ID, then reads the job
 * scheduler settings. It returns either a certificate handler built from the agent support
 * settings or a local key container handler.
 */
using System;
using System.Security.Cryptography.X509Certificates;

using ValteMex.JobEngine.Configuration;
using ValteMex.JobEngine.ServiceProcess;
using ValteMex.Logging;

using ValteMex.JobEngine.Scheduling;

namespace ValteMex.JobEngine.AgentSupport
{
    internal class AgentCredentialHandlerFactory : IAgentCredentialHandlerFactory
    {
        private static readonly Log log = new Log();

        private readonly IAgentSupportSettings agentSupportSettings;

        public AgentCredentialHandlerFactory(IAgentSupportSettings agentSupportSettings)
        {
            this.agentSupportSettings = agentSupportSettings ?? throw new ArgumentNullException(nameof(agentSupportSettings));
        }

        public ICredentialHandler Create(string agentDeviceId)
        {
            // The ID is checked before the protection mode is chosen, so an empty ID fails even
            // when the local handler, which does not use it, would be returned.
            if (string.IsNullOrEmpty(agentDeviceId))
            {
                throw new ArgumentException("Agent device ID must be set.", nameof(agentDeviceId));
            }

            // Only a value equal to true selects certificates; any other value falls through to
            // the local key container.
            if (JobSchedulerSettings.GetSection().CertificateBasedProtection == true)
            {
                log.Info("Using certificate for credentials protection");
                return CreateAgentCertificateHandler(agentDeviceId);
            }

            log.Info("Using local key container for credentials protection");
            return new LocalCredentialHandler();
        }

        private ICredentialHandler CreateAgentCertificateHandler(string agentDeviceId)
        {
            // The device ID fills the {0} placeholder of the configured pattern, so with the
            // default pattern each agent looks for a certificate whose name contains its own ID; a
            // malformed placeholder makes string.Format throw here.
            var certificateFindPattern = string.Format(agentSupportSettings.AgentCertificateFindPattern, agentDeviceId);
            var certificateStoreName = agentSupportSettings.AgentCertificateStoreName;
            log.InfoFormat("Using certificate specified by subject regex '{0}' in store '{1}'", certificateFindPattern, certificateStoreName);

            return new CertificateCredentialHandler(certificateFindPattern, certificateStoreName);
        }
    }
}
