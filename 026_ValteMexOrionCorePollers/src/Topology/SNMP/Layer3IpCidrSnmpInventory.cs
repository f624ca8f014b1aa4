/*
 * Inventory for IP-CIDR route-table support. DoInventory validates the incoming settings and
 * stores them in InventorySettings. It then passes the one-entry DetectPollers list to the base
 * class detection, which decides whether this device supports the Layer3IpCidrRoute poller.
 */
namespace ValteMex.Orion.Core.Pollers.Topology.SNMP
{
    using System.Collections.Generic;
    using ValteMex.Orion.Pollers.Framework;
    using ValteMex.Orion.Pollers.Framework.SNMP;

    /// <summary>
    /// SNMP inventory implementation for pollers, that return topology information via IP-CIDR route table (ipCidrRouteTable).
    /// </summary>
    public class Layer3IpCidrSnmpInventory : SnmpInventoryBase
    {
        public SnmpInventorySettings InventorySettings { get; set; }

        /// <summary>
        /// Every poller in this list is passed to DetectSupportedPollers, so a poller must be added
        /// here for inventory to test it.
        /// </summary>
        internal List<TopologyPollerBase> DetectPollers = new List<TopologyPollerBase>
        { 
            new Layer3IpCidrRoute()
        };

        protected override InventoryResultBase CreateResultInstance()
        {
            return new InventoryPollersResult();
        }

        protected override InventoryResultBase DoInventory(InventorySettingsBase inventorySettings)
        {
            InventorySettings = SettingsHelper.ValidateInventorySettings<SnmpInventorySettings>(inventorySettings);

            // Detection receives the value returned by validation, not the raw argument, so
            // settings must be validated first.
            return base.DetectSupportedPollers(DetectPollers, InventorySettings, false);
        }
    }
}
