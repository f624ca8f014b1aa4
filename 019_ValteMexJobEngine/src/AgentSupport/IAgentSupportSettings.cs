/*
 * Read-only settings for agent message handling: a processing thread count, TimeSpan timeouts and
 * delays for failed messages and responses, deduplicator expiration and cleanup periods, and two
 * strings for finding a certificate.
 */
using System;

namespace ValteMex.JobEngine.AgentSupport
{
    public interface IAgentSupportSettings
    {
        int NumberOfMessageProcessingThreads { get; }
        TimeSpan AgentMessageTimeout { get; }
        TimeSpan AgentGetResultsMessageTimeout { get; }
        TimeSpan FailedMessageProcessingDelay { get; }
        TimeSpan FailedMessageResponseDelay { get; }
        TimeSpan RemoteResultsDeduplicatorExpirationPeriod { get; }
        TimeSpan RemoteResultsDeduplicatorCleanupPeriod { get; }
        string AgentCertificateStoreName { get; }
        string AgentCertificateFindPattern { get; }
    }
}
