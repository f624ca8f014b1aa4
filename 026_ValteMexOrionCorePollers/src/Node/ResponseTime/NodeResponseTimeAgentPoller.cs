/*
 * Polls a node's status, response time and DNS name through an agent management service instead of
 * contacting the node directly. DoPoll clears the cached response, validates and stores the agent
 * and poller settings, then hands itself to the servant. PollStatusAndResponseTime and PollDNS
 * both read one cached service response, so a single request serves a whole poll. These methods
 * rely on DoPoll having stored the settings first, and Initialize must run for
 * PollerProgressService to be set.
 */
using System;
using System.Linq;
using System.Net;
using ValteMex.Logging;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Core.Pollers.Node.ResponseTime.Results;
using ValteMex.Orion.Core.Pollers.Node.ResponseTime.Settings;
using ValteMex.Orion.Pollers.Framework.Agent;
using ValteMex.AgentManagement.Contract;
using ValteMex.Orion.Common;

namespace ValteMex.Orion.Core.Pollers.Node.ResponseTime
{
    public class NodeResponseTimeAgentPoller : PollerBase, INodeResponseTimePoller, IPollerInit, INodeDNSPoller
    {

        /// <summary>
        /// Static logger used only by the error paths. Debug messages in DoPoll go through the base
        /// class logger instead.
        /// </summary>
        private static readonly Log _log = new Log();
        public static readonly string PollerType = "N.StatusAndResponseTime.Agent.Native";

        public static readonly string PollerTypeResponse = "N.ResponseTime.Agent.Native";
        public static readonly string PollerTypeStatus = "N.Status.Agent.Native";

        /// <summary>
        /// Lists the separate response-time and status poller types that this combined poller also
        /// answers to.
        /// </summary>
        public static readonly string[] SubPollerTypes =
        {
            PollerTypeResponse,
            PollerTypeStatus
        };

        private AgentSettings Settings { get; set; }

        public NodeResponseTimePollerSettings PollerSettings { get; private set; }

        public IPollerProgressService PollerProgressService { get; private set; }

        /// <summary>
        /// The default constructor supplies the concrete servant, and the internal constructor
        /// accepts a substitute, rejecting null.
        /// </summary>
        private readonly INodeResponseTimePollerServant _pollerServant;

        private AgentStatusAndResponseTime _statusAndResponseTime;

        public NodeResponseTimeAgentPoller() : this(new NodeResponseTimePollerServant())
        {            
        }

        internal NodeResponseTimeAgentPoller(INodeResponseTimePollerServant pollerServant)
        {
            if (pollerServant == null)
            {
                throw new ArgumentNullException("pollerServant");
            }
            _pollerServant = pollerServant;
        }

        public override PollerDescription Description
        {
            get
            {
                return new PollerDescription
                {
                    PollerType = PollerType,
                    ProgressType = typeof(NodeResponseTimeProgress).Name,
                    ResultType = typeof(NodeStatusAndResponseTimeResult).Name
                };
            }
        }

        protected override PollerResultBase CreateResultInstance()
        {
            return new NodeStatusAndResponseTimeResult();
        }

        public void Initialize(System.IServiceProvider provider)
        {
            // The cast yields null if the provider has no progress service registered.
            PollerProgressService = (IPollerProgressService)provider.GetService(typeof(IPollerProgressService));
        }

        public override PollerResultBase DoPoll(GlobalSettingsBase globalSettings, SettingsBase nodeSettings,
                                                PollerSettingsBase pollerSettings, ValteMex.Orion.Core.SharedCredentials.Credential credentials)
        {
            // reset
            _statusAndResponseTime = null;

            Settings = SettingsHelper.ValidateSettings<AgentSettings>(nodeSettings);
            PollerSettings = SettingsHelper.ValidatePollerSettings<NodeResponseTimePollerSettings>(pollerSettings);

            if (log.IsDebugEnabled)
            {
                log.DebugFormat("Job for agent {0} starting ...", Settings.AgentAddress);
            }
            var results = _pollerServant.Poll(this);

            if (log.IsDebugEnabled)
            {
                log.DebugFormat("Job for agent {0} finished.", Settings.AgentAddress);
            }

            return results;
        }

        public IPAddress TargetIP
        {
            // Always reports loopback, and the setter discards any assigned value.
            get { return IPAddress.Loopback; } // AgentManager does not allow to set IP address
            set {  } // AgentManager does not allow to set IP address
        }

        bool INodeResponseTimePoller.CancelPending
        {
            // Exposes the base class cancellation flag through the interface.
            get { return base.CancelPending; }
        }

        public bool PollStatusAndResponseTime(NodeStatusAndResponseTimeResult result)
        {
            var failedStatuses = new[] { AgentStatus.Unknown, AgentStatus.Unreachable };

            try
            {
                var statusAndResponseTime = this.GetStatusAndResponseTimeData();

                // An agent status of Unknown or Unreachable is reported as -1. Otherwise the time
                // is truncated to whole milliseconds; for example, 12.7 ms becomes 12 and the
                // method returns true.
                var responseTimeMilliseconds = failedStatuses.Contains(statusAndResponseTime.Status)
                    ? -1
                    : (int)statusAndResponseTime.ResponseTime.TotalMilliseconds;

                NodeStatusAndResponseTimeHelper.BuildResult(result, responseTimeMilliseconds, PollerSettings.PolledData);

                var successOutcome = responseTimeMilliseconds != -1;
                // The error is cleared even when the outcome is -1; in that case, failure is
                // signalled only by the false return value.
                result.Error = null;

                return successOutcome;
            }
            catch (Exception ex)
            {
                // Any exception is logged and reported as false, leaving the result as it was.
                _log.ErrorFormat("Error polling agent status and response time for agent {0}. {1}", Settings.AgentAddress, ex);
                return false;
            }
        }

        public bool PollDNS(NodeStatusAndResponseTimeResult result)
        {
            try
            {
                // Reuses the response already fetched for status when it exists, so the DNS lookup
                // adds no extra request.
                AgentStatusAndResponseTime statusAndResponseTime = this.GetStatusAndResponseTimeData();
                result.DNS = statusAndResponseTime.DNS;
                return true;
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Error polling agent DNS for agent {0}. {1}", Settings.AgentAddress, ex);
                return false;
            }
        }

        /// <summary>
        /// Handles request to AMS to obtain AgentStatusAndResponseTime object. Method is caching the latest
        /// response until the next poll starts, so "PollStatusAndResponseTime" and "PollDNS" share it.
        /// This caching way allows us to issue only single request to AMS
        /// per single poll and receive all data.
        /// </summary>
        /// <returns></returns>
        private AgentStatusAndResponseTime GetStatusAndResponseTimeData()
        {
            // If the request throws, the cache stays null, so the next caller in the same poll
            // tries the request again.
            if (_statusAndResponseTime == null)
            {
                // The client is disposed as soon as the single call returns; only its answer is
                // kept.
                using (var client = AgentManagementServiceFactory.Create(PollerSettings.EngineHostname, PollerSettings.EnginePort, true, true))
                {
                    _statusAndResponseTime = client.GetAgentStatusAndResponseTimeByAgentAddress(Settings.AgentAddress);
                }
            }

            return _statusAndResponseTime;
        }
    }
}
