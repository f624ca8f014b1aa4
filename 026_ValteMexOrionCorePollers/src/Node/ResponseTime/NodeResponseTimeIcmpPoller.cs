/*
 * Polls a node's status and response time with ICMP echo. DoPoll validates and stores the
 * settings, then hands this instance to a servant, which runs the whole poll. During that poll the
 * servant calls back into PollStatusAndResponseTime, once or several times, and reads
 * PollerSettings, TargetIP, CancelPending and PollerProgressService. TargetIP is a view onto the
 * base Settings, so any address the servant writes there is the target of every later echo.
 * Initialize must run before a poll that can fast-poll, because the servant reports progress
 * through the service it stores.
 */
using System;
using ValteMex.Orion.Core.Pollers.Node.ResponseTime.Results;
using ValteMex.Orion.Core.Pollers.Node.ResponseTime.Settings;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Pollers.Framework.ICMP;
using System.Net;

namespace ValteMex.Orion.Core.Pollers.Node.ResponseTime
{
    public class NodeResponseTimeIcmpPoller : IcmpPollerBase, INodeResponseTimePoller, IPollerInit
	{
        public static readonly string PollerType = "N.StatusAndResponseTime.ICMP.SendEcho";
        public static readonly string PollerTypeResponse = "N.ResponseTime.ICMP.Native";
        public static readonly string PollerTypeStatus = "N.Status.ICMP.Native";
        /// <summary>
        /// The two native sub-type names, grouped as one array for callers that need both.
        /// </summary>
        public static readonly string[] SubPollerTypes = new[] {PollerTypeResponse,PollerTypeStatus};

		private readonly INodeResponseTimePollerServant _pollerServant; 

		/// <summary>
		/// The public constructor wires in the real servant. The internal one takes any servant and
		/// rejects null.
		/// </summary>
		public NodeResponseTimeIcmpPoller() : this(new NodeResponseTimePollerServant()) {}
		internal NodeResponseTimeIcmpPoller(INodeResponseTimePollerServant pollerServant)
		{
			if (pollerServant == null) throw new ArgumentNullException("pollerServant");
			_pollerServant = pollerServant;
		}

		protected override PollerResultBase DoPoll(PollerSettingsBase pollerSettings)
		{
			// PollerSettings must be set before the servant runs, because the servant and
			// PollStatusAndResponseTime both read it through this instance.
			PollerSettings = SettingsHelper.ValidatePollerSettings<NodeResponseTimePollerSettings>(pollerSettings);
			if (log.IsDebugEnabled)
				log.DebugFormat("Job for {0} starting ...", Settings.TargetIP);
			var result = _pollerServant.Poll(this);
			if (log.IsDebugEnabled)
				log.DebugFormat("Job for {0} finished.", Settings.TargetIP);
			return result;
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
        
        public NodeResponseTimePollerSettings PollerSettings { get; private set; }

        /// <summary>
        /// The getter and setter both go to the base Settings, so a forward lookup for a dynamic
        /// node moves the echo target.
        /// </summary>
        public IPAddress TargetIP 
        { 
            get { return Settings.TargetIP;}
            set { Settings.TargetIP = value; }
        }

        bool INodeResponseTimePoller.CancelPending
        {
            get { return base.CancelPending; }
        }

        public IPollerProgressService PollerProgressService { get; private set; }

        /// <summary>
        /// Sends one echo and records it through the helper. An IcmpResponseException becomes the
        /// -1 no-response value, and its error number is kept on the result. The method returns
        /// true exactly when the measured time is not -1; for example, 8 ms gives true and Status
        /// Up.
        /// </summary>
        public bool PollStatusAndResponseTime(NodeStatusAndResponseTimeResult result)
        { 
            int responseTime;
            try
            {
                // The echo time is cast to int before it is stored.
                responseTime = (int)Echo();
                result.Error = null;
            }
            catch (IcmpResponseException ex)
            {
                responseTime = NodeStatusAndResponseTimeHelper.STAT_NORESPONSE;
                result.NoResponseErrorCode = ex.ErrorNumber;
            }

            NodeStatusAndResponseTimeHelper.BuildResult(result, responseTime, PollerSettings.PolledData);

            return responseTime != NodeStatusAndResponseTimeHelper.STAT_NORESPONSE;
        }

        /// <summary>
        /// Looks up the progress service that the servant's fast-poll loop uses for UpdateProgress.
        /// </summary>
        public void Initialize(IServiceProvider provider)
        {
            PollerProgressService = (IPollerProgressService)provider.GetService(typeof(IPollerProgressService));
        }
	}
}
