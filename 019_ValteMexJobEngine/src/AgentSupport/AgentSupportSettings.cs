/*
 * Binds the agentSupportSettings configuration section. GetSection resolves it through a generic
 * resolver, using the static ConfigurationFile path and the service operation mode, and
 * RefreshDefault delegates to that same resolver. Each typed property reads its attribute through
 * the indexer and casts it, and the declared default applies when the attribute is absent.
 */
using System.Configuration;

using ValteMex.JobEngine.Configuration;
using ValteMex.JobEngine.ServiceProcess;

namespace ValteMex.JobEngine.AgentSupport
{
    internal sealed class AgentSupportSettings : ConfigurationSection, IAgentSupportSettings
    {
        /// <summary>
        /// Passed unchanged to the resolver on every GetSection call, so assigning it affects only
        /// later calls.
        /// </summary>
        internal static string ConfigurationFile = string.Empty;

        internal static void RefreshDefault()
        {
            ConfigurationSectionResolver<AgentSupportSettings>.RefreshDefault();
        }

        internal static AgentSupportSettings GetSection(ServiceOperationMode operationMode)
        {
            return ConfigurationSectionResolver<AgentSupportSettings>.Resolve(ConfigurationFile, "agentSupportSettings", operationMode);
        }

        /// <summary>
        /// Re-exposes the base indexer as internal so code in this assembly can read or write raw
        /// values by attribute name; every property getter below reads through it.
        /// </summary>
        internal new object this[string name]
        {
            get { return base[name]; }
            set { base[name] = value; }
        }

        /// <summary>
        /// The configuration system converts the string default to TimeSpan, so "00:02:00" yields
        /// two minutes; the cast in the getter relies on that conversion having happened.
        /// </summary>
        [ConfigurationProperty("agentMessageTimeout", DefaultValue = "00:02:00", IsRequired = false)]
        public System.TimeSpan AgentMessageTimeout
        {
            get { return (System.TimeSpan)this["agentMessageTimeout"]; }
        }

        /// <summary>
        /// Defaults to five minutes, longer than the two-minute general message timeout above.
        /// </summary>
        [ConfigurationProperty("agentGetResultsMessageTimeout", DefaultValue = "00:05:00", IsRequired = false)]
        public System.TimeSpan AgentGetResultsMessageTimeout
        {
            get { return (System.TimeSpan)this["agentGetResultsMessageTimeout"]; }
        }

        /// <summary>
        /// A single processing thread is used when the attribute is omitted.
        /// </summary>
        [ConfigurationProperty("numberOfMessageProcessingThreads", DefaultValue = 1, IsRequired = false)]
        public int NumberOfMessageProcessingThreads
        {
            get { return (int)this["numberOfMessageProcessingThreads"]; }
        }

        /// <summary>
        /// Format string whose {0} placeholder receives the agent device ID when the credential
        /// handler factory builds a certificate handler.
        /// </summary>
        [ConfigurationProperty("agentCertificateFindPattern", DefaultValue = "CN=SWI-Orion-Agent ({0})", IsRequired = false)]
        public string AgentCertificateFindPattern
        {
            get { return (string)this["agentCertificateFindPattern"]; }
        }

        /// <summary>
        /// Store name passed unchanged to the certificate credential handler.
        /// </summary>
        [ConfigurationProperty("agentCertificateStoreName", DefaultValue = "ValteMex Agent", IsRequired = false)]
        public string AgentCertificateStoreName
        {
            get { return (string)this["agentCertificateStoreName"]; }
        }

        /// <summary>
        /// Both failure delays default to five seconds.
        /// </summary>
        [ConfigurationProperty("failedMessageResponseDelay", DefaultValue = "00:00:05", IsRequired = false)]
        public System.TimeSpan FailedMessageResponseDelay
        {
            get { return (System.TimeSpan)this["failedMessageResponseDelay"]; }
        }

        [ConfigurationProperty("failedMessageProcessingDelay", DefaultValue = "00:00:05", IsRequired = false)]
        public System.TimeSpan FailedMessageProcessingDelay
        {
            get { return (System.TimeSpan)this["failedMessageProcessingDelay"]; }
        }

        /// <summary>
        /// Defaults to one minute, while the expiration period below defaults to fifteen minutes.
        /// </summary>
        [ConfigurationProperty("remoteResultsDeduplicatorCleanupPeriod", DefaultValue = "00:01:00", IsRequired = false)]
        public System.TimeSpan RemoteResultsDeduplicatorCleanupPeriod
        {
            get { return (System.TimeSpan)this["remoteResultsDeduplicatorCleanupPeriod"]; }
        }

        [ConfigurationProperty("remoteResultsDeduplicatorExpirationPeriod", DefaultValue = "00:15:00", IsRequired = false)]
        public System.TimeSpan RemoteResultsDeduplicatorExpirationPeriod
        {
            get { return (System.TimeSpan)this["remoteResultsDeduplicatorExpirationPeriod"]; }
        }
    }
}
