/*
 * Inventory for RFC1213 route-table support. DoInventory validates the settings and stores them in
 * InventorySettings. It then has the base class test the one Layer3IpRouteTable poller in
 * DetectPollers and returns the result type made by CreateResultInstance.
 */
namespace ValteMex.Orion.Core.Pollers.Topology.SNMP
{
    using System.Collections.Generic;
    using ValteMex.Orion.Pollers.Framework;
    using ValteMex.Orion.Pollers.Framework.SNMP;

    /// <summary>
    /// SNMP inventory implementation for pollers, that return topology information via RFC1213.
    /// </summary>
    public class Layer3IpRouteSnmpInventory : SnmpInventoryBase
    {
        public SnmpInventorySettings InventorySettings { get; set; }

        /// <summary>
        /// Detection tests only the pollers in this list, which here is one route-table poller.
        /// </summary>
        internal List<TopologyPollerBase> DetectPollers = new List<TopologyPollerBase>
        { 
            new Layer3IpRouteTable()
        };

        protected override InventoryResultBase CreateResultInstance()
        {
            return new InventoryPollersResult();
        }

        protected override InventoryResultBase DoInventory(InventorySettingsBase inventorySettings)
        {
            InventorySettings = SettingsHelper.ValidateInventorySettings<SnmpInventorySettings>(inventorySettings);

            // The settings passed on are the ones returned by validation, which is why validation
            // comes first.
            return base.DetectSupportedPollers(DetectPollers, InventorySettings, false);
        }
    }
}
