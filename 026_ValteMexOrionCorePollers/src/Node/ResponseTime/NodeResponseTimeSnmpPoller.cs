/*
 * Polls a node's status and response time by timing a single SNMP get of sysObjectID.0. DoPoll
 * validates and stores the settings, then hands this instance to the shared servant. The servant
 * drives the poll and calls back into PollStatusAndResponseTime, once or repeatedly during fast
 * polling. TargetIP reads and writes the base Settings, so a forward lookup for a dynamic node
 * redirects later SNMP requests. Initialize supplies the progress service that the servant's
 * fast-poll loop reports through, so it must run before a poll that can fast-poll. The ICMP poller
 * follows the same contract, differing only in the probe.
 */
using System;
using ValteMex.Orion.Core.Pollers.Node.ResponseTime.Results;
using ValteMex.Orion.Core.Pollers.Node.ResponseTime.Settings;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Pollers.Framework.SNMP;
using System.Net;

namespace ValteMex.Orion.Core.Pollers.Node.ResponseTime
{
    public class NodeResponseTimeSnmpPoller : SnmpPollerBase, INodeResponseTimePoller, IPollerInit
	{
        /// <summary>
        /// A const, so its value is compiled into any code that references it, unlike the static
        /// readonly sub-type names.
        /// </summary>
        public const string PollerType = "N.StatusAndResponseTime.SNMP.sysObjectID";
        public static readonly string PollerTypeResponse = "N.ResponseTime.SNMP.Native";
        public static readonly string PollerTypeStatus = "N.Status.SNMP.Native";
        /// <summary>
        /// The same two names that the SNMP inventory plugin inserts as disabled assignments.
        /// </summary>
        public static readonly string[] SubPollerTypes = new[] { PollerTypeResponse, PollerTypeStatus };

		private readonly INodeResponseTimePollerServant _pollerServant;

		/// <summary>
		/// The public constructor wires in the real servant. The internal one accepts any non-null
		/// servant.
		/// </summary>
		public NodeResponseTimeSnmpPoller() : this(new NodeResponseTimePollerServant()) { }
		internal NodeResponseTimeSnmpPoller(INodeResponseTimePollerServant pollerServant)
		{
			if (pollerServant == null) 
                throw new ArgumentNullException("pollerServant");
			_pollerServant = pollerServant;
		}

        public IPollerProgressService PollerProgressService { get; private set; }

        public NodeResponseTimePollerSettings PollerSettings { get; private set; }

        public IPAddress TargetIP 
        { 
            get { return Settings.TargetIP;}
            set { Settings.TargetIP = value; }
        }

		public override PollerDescription Description
		{
			get
			{
				return new PollerDescription()
					{
                        PollerType = PollerType,
						ProgressType = typeof (NodeResponseTimeProgress).Name,
						ResultType = typeof (NodeStatusAndResponseTimeResult).Name,
					};
			}
		}
		protected override PollerResultBase CreateResultInstance()
		{
			return new NodeStatusAndResponseTimeResult();
		}

        protected override PollerResultBase DoPoll(PollerSettingsBase pollerSettings)
        {
            // Stored before the servant runs, because the servant and the probe both read
            // PollerSettings through this instance.
            PollerSettings = SettingsHelper.ValidatePollerSettings<NodeResponseTimePollerSettings>(pollerSettings);
            if (log.IsDebugEnabled)
                log.DebugFormat("Job for {0} starting ...", Settings.TargetIP);
            var result = _pollerServant.Poll(this);
            if (log.IsDebugEnabled)
                log.DebugFormat("Job for {0} finished.", Settings.TargetIP);
            return result;
        }

        /// <summary>
        /// Takes one timed SNMP reading and records it through the helper. It returns true exactly
        /// when a time other than -1 was obtained.
        /// </summary>
        public bool PollStatusAndResponseTime(NodeStatusAndResponseTimeResult result)
        {
            int responseTime;
            try
            {
                // The TimeSpan in Item1 is truncated to whole milliseconds; for example, 12.7 ms
                // becomes 12.
                responseTime = (int)GetResponseTime("1.3.6.1.2.1.1.2.0").Item1.TotalMilliseconds;
                result.Error = null;
            }
            catch (SnmpResponseException ex)
            {
                // On SnmpResponseException the node counts as not responding, and the exception's
                // error number is kept on the result.
                responseTime = NodeStatusAndResponseTimeHelper.STAT_NORESPONSE;
                result.NoResponseErrorCode = ex.ErrorNumber;
            }
           
            NodeStatusAndResponseTimeHelper.BuildResult(result, responseTime, PollerSettings.PolledData);
            
            return responseTime != NodeStatusAndResponseTimeHelper.STAT_NORESPONSE;
        }

        bool INodeResponseTimePoller.CancelPending
        {
            get { return base.CancelPending; }
        }

        /// <summary>
        /// Stores the progress service used by the servant's fast-poll progress updates.
        /// </summary>
        public void Initialize(IServiceProvider provider)
        {
            PollerProgressService = (IPollerProgressService)provider.GetService(typeof(IPollerProgressService));
        }
	}
}
