/*
 * Runs a layer-3 topology poll by calling up to four sub-pollers named in the settings, each with
 * null settings, and merging their output into one Layer3TopologyResults. The first sub-poller
 * supplies a NodeLayer3Result. The other three supply RouterPollerResult routing rows that are
 * joined into a single Layer3RouteResult. After each sub-poll that returns the expected type,
 * Outcome and Error are overwritten, so the last applied step decides them. Inventory asks
 * Layer3TopologyInventory and reports support when it finds at least one poller type.
 */
using System.Linq;
using ValteMex.Orion.Core.Pollers.Topology.Results;
using ValteMex.Orion.Core.Pollers.Topology.Settings;
using ValteMex.Orion.Pollers.Framework;


namespace ValteMex.Orion.Core.Pollers.Topology.SNMP
{
	public class Layer3Topology : TopologyPollerBase
	{
		public const string PollerType = "N.Topology.SNMP.Layer3Wrapper";
		public override PollerDescription Description
		{
            get
            {
                return new PollerDescription
                {
                    PollerType = PollerType,
                    ResultType = typeof(Layer3TopologyResults).Name,
                };
            }
		}

        protected Layer3TopologyPollerSettings PollerSettings { get; set; }
        protected SnmpInventorySettings InventorySettings { get; set; }

        #region PollingImplementation

        protected override PollerResultBase CreateResultInstance()
        {
            return new Layer3TopologyResults();
        }

        protected override PollerResultBase DoPoll(PollerSettingsBase pollerSettings)
        {
            // This must run first, since every branch reads PollerSettings.
            PollerSettings = SettingsHelper.ValidatePollerSettings<Layer3TopologyPollerSettings>(pollerSettings);

            var result = new Layer3TopologyResults() { Outcome = ResultState.Failed };

            if (!string.IsNullOrEmpty(PollerSettings.Layer3PollerType))
            {
                var poller = PollerFactory.GetInstance().CreatePoller(PollerSettings.Layer3PollerType);
                result.Layer3Result = poller.DoPoll(Globals, Settings, null, Credentials) as NodeLayer3Result;
                // When the as cast yields null because another result type came back, Outcome and
                // Error keep their previous values.
                if (result.Layer3Result != null)
                {
                    result.Outcome = result.Layer3Result.Outcome;
                    result.Error = result.Layer3Result.Error;
                }
            }

            if (!string.IsNullOrEmpty(PollerSettings.Layer3IpRoutePollerType))
            {
                var poller = PollerFactory.GetInstance().CreatePoller(PollerSettings.Layer3IpRoutePollerType);
                // The IP route result becomes the base object that the forward and CIDR rows are
                // merged into.
                result.Layer3RouteResult = poller.DoPoll(Globals, Settings, null, Credentials) as RouterPollerResult;
                if (result.Layer3RouteResult != null)
                {
                    result.Outcome = result.Layer3RouteResult.Outcome;
                    result.Error = result.Layer3RouteResult.Error;
                }
            }

            if (!string.IsNullOrEmpty(PollerSettings.Layer3IpForwardPollerType))
            {
                var poller = PollerFactory.GetInstance().CreatePoller(PollerSettings.Layer3IpForwardPollerType);
                var pollerResult = poller.DoPoll(Globals, Settings, null, Credentials) as RouterPollerResult;
                if (pollerResult != null)
                {
                    // With no route result yet, the forward poller's result object is used whole,
                    // together with its Outcome and Error.
                    if (result.Layer3RouteResult == null)
                    {
                        result.Layer3RouteResult = pollerResult;
                    }
                    else
                    {
                        // When both sides hold rows, they are appended with the existing ones
                        // first. For example, 3 route rows and 2 forward rows give 5.
                        if (pollerResult.RoutingData != null && result.Layer3RouteResult.RoutingData != null && result.Layer3RouteResult.RoutingData.Length > 0 && pollerResult.RoutingData.Length > 0)
                        {
                            result.Layer3RouteResult.RoutingData = result.Layer3RouteResult.RoutingData.Concat(pollerResult.RoutingData).ToArray();
                        }
                        else if (pollerResult.RoutingData != null && pollerResult.RoutingData.Length > 0)
                        {
                            // Empty or null existing data is replaced by the forward rows. Empty
                            // or null forward rows leave the existing data as it is.
                            result.Layer3RouteResult.RoutingData = pollerResult.RoutingData;
                        }
                    }
                    // After a merge these values come from the earlier route object, so the
                    // forward poller's own Outcome and Error are not copied in that case.
                    result.Outcome = result.Layer3RouteResult.Outcome;
                    result.Error = result.Layer3RouteResult.Error;
                }
            }

            // The CIDR branch repeats the same merge, so its rows land after the route and forward
            // rows.
            if (!string.IsNullOrEmpty(PollerSettings.Layer3IpCidrPollerType))
            {
                var poller = PollerFactory.GetInstance().CreatePoller(PollerSettings.Layer3IpCidrPollerType);
                var pollerResult = poller.DoPoll(Globals, Settings, null, Credentials) as RouterPollerResult;
                if (pollerResult != null)
                {
                    if (result.Layer3RouteResult == null)
                    {
                        result.Layer3RouteResult = pollerResult;
                    }
                    else
                    {
                        if (pollerResult.RoutingData != null && result.Layer3RouteResult.RoutingData != null && result.Layer3RouteResult.RoutingData.Length > 0 && pollerResult.RoutingData.Length > 0)
                        {
                            result.Layer3RouteResult.RoutingData = result.Layer3RouteResult.RoutingData.Concat(pollerResult.RoutingData).ToArray();
                        }
                        else if (pollerResult.RoutingData != null && pollerResult.RoutingData.Length > 0)
                        {
                            result.Layer3RouteResult.RoutingData = pollerResult.RoutingData;
                        }
                    }
                    result.Outcome = result.Layer3RouteResult.Outcome;
                    result.Error = result.Layer3RouteResult.Error;
                }
            }

            return result;
        }

        #endregion PollingImplementation

        #region InventoryImplementation

        /// <summary>
        /// Settings are validated as SNMP inventory settings and passed on to
        /// Layer3TopologyInventory.
        /// </summary>
        protected override InventoryResultBase DoInventory(InventorySettingsBase inventorySettings)
        {
            InventorySettings = SettingsHelper.ValidateInventorySettings<SnmpInventorySettings>(inventorySettings);

		    var result = new InventoryPollerResult()
		    {
		        IsSupported = false,
                Outcome = ResultState.Failed,
		    };

            var inventory = new Layer3TopologyInventory().DoInventory(Globals, Settings, InventorySettings, Credentials) as InventoryPollersResult;

            if (inventory != null)
            {
                result.Outcome = inventory.Outcome;
                // The node counts as supported only with a Success outcome and at least one poller
                // type. A null inventory keeps the Failed and unsupported defaults.
                result.IsSupported = inventory.Outcome == ResultState.Success && inventory.PollerTypes.Count > 0;
                result.Error = inventory.Error;
            }

            return result;
        }

        #endregion InventoryImplementation
    }
}
