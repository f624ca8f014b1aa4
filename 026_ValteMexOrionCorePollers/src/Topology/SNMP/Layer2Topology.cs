/*
 * Runs a layer-2 topology poll by calling sub-pollers named in the settings and collecting their
 * results into one Layer2TopologyResults. The VLAN poller runs first so its VLAN IDs can be handed
 * to the forwarding-table and ports pollers; CDP, LLDP and spanning-tree pollers get null
 * settings. Outcome becomes Success when the items, CDP, LLDP or STP sub-poll succeeds, or in the
 * VLAN-only case, and the ports poller runs only after that. Inventory asks
 * Layer2TopologyInventory and reports support when it returns at least one poller type.
 */
using System.Collections.Generic;
using ValteMex.Orion.Core.Pollers.Topology.Results;
using ValteMex.Orion.Core.Pollers.Topology.Settings;
using ValteMex.Orion.Pollers.Framework;
using System.Linq;
using ValteMex.Orion.Pollers.Framework.SNMP;


namespace ValteMex.Orion.Core.Pollers.Topology.SNMP
{
	public class Layer2Topology : TopologyPollerBase
	{
		public const string PollerType = "N.Topology.SNMP.Layer2Wrapper";
		/// <summary>
		/// A new description is built on each read; ResultType holds the short type name of
		/// Layer2TopologyResults.
		/// </summary>
		public override PollerDescription Description
		{
            get
            {
                return new PollerDescription
                {
                    PollerType = PollerType,
                    ResultType = typeof(Layer2TopologyResults).Name,
                };
            }
		}

        /// <summary>
        /// Assigned at the start of each DoPoll and keeps the last poll's settings afterwards.
        /// </summary>
        protected Layer2TopologyPollerSettings PollerSettings { get; set; }
        protected SnmpInventorySettings InventorySettings { get; set; }

        #region PollingImplementation

        protected override PollerResultBase CreateResultInstance()
        {
            return new Layer2TopologyResults();
        }

        protected override PollerResultBase DoPoll(PollerSettingsBase pollerSettings)
        {
            // This must come first, because every branch below reads PollerSettings.
            PollerSettings = SettingsHelper.ValidatePollerSettings<Layer2TopologyPollerSettings>(pollerSettings);

            var result = new Layer2TopologyResults() { Outcome = ResultState.Failed };
            VlanIDsPollerSettings vlansSettings;

            // The VLAN poller receives null settings. Because of the as cast, VlansResult is null
            // when the poller returns any other result type.
            if (!string.IsNullOrEmpty(PollerSettings.VlanPollerType))
            {
                var pollerV = PollerFactory.GetInstance().CreatePoller(PollerSettings.VlanPollerType);
                result.VlansResult =
                    pollerV.DoPoll(Globals, Settings, null, Credentials)
                    as NodeVlansResult;
            }

            // When only the VLAN and ports pollers are configured, a successful VLAN poll alone
            // marks the result as Success, which later lets the ports poller run.
            if (!string.IsNullOrEmpty(PollerSettings.VlanPollerType) &&
                !string.IsNullOrEmpty(PollerSettings.PortsPollerType) &&
                string.IsNullOrEmpty(PollerSettings.ItemsPollerType) &&
                string.IsNullOrEmpty(PollerSettings.CdpPollerType) &&
                string.IsNullOrEmpty(PollerSettings.LldpPollerType) &&
                string.IsNullOrEmpty(PollerSettings.StpPollerType) &&
                result.VlansResult != null && result.VlansResult.Outcome == ResultState.Success)                        // workaround for vlan only discovery
            {
                result.Outcome = ResultState.Success;
            }

            // Without a successful VLAN poll, VLAN ID 1 is used alone. For example, a VLAN result
            // listing VLANs 1, 10 and 20 gives VlanIDs {1, 10, 20}.
            vlansSettings = new VlanIDsPollerSettings
            {
                VlanIDs =
                    (result.VlansResult != null && result.VlansResult.Outcome == ResultState.Success)
                        ? (from n in result.VlansResult.Vlans select n.VlanID).ToArray()
                        : new int[]{1}
            };

            // The items, CDP, LLDP and STP branches can each raise Outcome to Success but never
            // lower it, so one successful sub-poll is enough.
            if (!string.IsNullOrEmpty(PollerSettings.ItemsPollerType))
            {
                var poller = PollerFactory.GetInstance().CreatePoller(PollerSettings.ItemsPollerType);
                result.Layer2Result =
                    poller.DoPoll(Globals, Settings, vlansSettings, Credentials)
                    as NodeLayer2Result;

                if (result.Layer2Result != null && result.Layer2Result.Outcome == ResultState.Success)
                {
                    result.Outcome = ResultState.Success;
                }
            }

            if (!string.IsNullOrEmpty(PollerSettings.CdpPollerType))
            {
                var poller = PollerFactory.GetInstance().CreatePoller(PollerSettings.CdpPollerType);
                result.CdpResult =
                    poller.DoPoll(Globals, Settings, null, Credentials)
                    as NodeCdpResult;

                if (result.CdpResult != null && result.CdpResult.Outcome == ResultState.Success)
                {
                    result.Outcome = ResultState.Success;
                }
            }

            if (!string.IsNullOrEmpty(PollerSettings.LldpPollerType))
            {
                var poller = PollerFactory.GetInstance().CreatePoller(PollerSettings.LldpPollerType);
                result.LldpResult =
                    poller.DoPoll(Globals, Settings, null, Credentials)
                    as NodeLldpResult;

                if (result.LldpResult != null && result.LldpResult.Outcome == ResultState.Success)
                {
                    result.Outcome = ResultState.Success;
                }
            }

            if (!string.IsNullOrEmpty(PollerSettings.StpPollerType))
            {
                var poller = PollerFactory.GetInstance().CreatePoller(PollerSettings.StpPollerType);
                result.SPTreeResult =
                    poller.DoPoll(Globals, Settings, null, Credentials)
                    as SpanningTreeResult;

                if (result.SPTreeResult != null && result.SPTreeResult.Outcome == ResultState.Success)
                {
                    result.Outcome = ResultState.Success;
                }
            }

            // The ports poller runs last and only after an earlier success; its own outcome does
            // not change result.Outcome.
            if (result.Outcome == ResultState.Success && !string.IsNullOrEmpty(PollerSettings.PortsPollerType))
            {
                var poller = PollerFactory.GetInstance().CreatePoller(PollerSettings.PortsPollerType);
                result.PortsResult =
                    poller.DoPoll(Globals, Settings, vlansSettings, Credentials)
                    as NodePortsMapResult;
            }

            return result;
        }

        #endregion PollingImplementation

        #region InventoryImplementation

        /// <summary>
        /// Inventory settings are validated as SNMP settings before being passed on to
        /// Layer2TopologyInventory.
        /// </summary>
        protected override InventoryResultBase DoInventory(InventorySettingsBase inventorySettings)
        {
            InventorySettings = SettingsHelper.ValidateInventorySettings<SnmpInventorySettings>(inventorySettings);

		    var result = new InventoryPollerResult()
		    {
		        IsSupported = false,
                Outcome = ResultState.Failed,
		    };

            var inventory = new Layer2TopologyInventory().DoInventory(Globals, Settings, InventorySettings, Credentials) as InventoryPollersResult;

            if (inventory != null)
            {
                result.Outcome = inventory.Outcome;
                // Support needs both a Success outcome and at least one detected poller type. If
                // inventory is null, the Failed and unsupported defaults are kept.
                result.IsSupported = inventory.Outcome == ResultState.Success && inventory.PollerTypes.Count > 0;
                result.Error = inventory.Error;
            }

            return result;
        }

        #endregion InventoryImplementation
    }

    #region L2Inventory

    /// <summary>
    /// Finds which of the forwarding-table pollers a node supports, validating its settings as
    /// VlanIDsInventorySettings and handing the candidate list to DetectSupportedPollers.
    /// </summary>
    internal class Layer2SnmpInventory : SnmpInventoryBase
    {
        public VlanIDsInventorySettings InventorySettings { get; set; }

        protected override InventoryResultBase CreateResultInstance()
        {
            return new InventoryPollersResult();
        }

        protected override InventoryResultBase DoInventory(InventorySettingsBase inventorySettings)
        {
            InventorySettings = SettingsHelper.ValidateInventorySettings<VlanIDsInventorySettings>(inventorySettings);

            return DetectSupportedPollers(DetectPollers, InventorySettings, false);
        }

        /// <summary>
        /// The four candidates go to DetectSupportedPollers in this order, with false passed as its
        /// third argument.
        /// </summary>
        internal List<Layer2PollerBase> DetectPollers = new List<Layer2PollerBase>
        {
            new Layer2Dot1qTpFdb(),
            new Layer2Dot1dTpFdb(),
            new Layer2Dot1qTpFdbNoVLANs(),
            new Layer2Dot1dTpFdbNoVLANs(),
        };
    }

    #endregion L2Inventory
}
