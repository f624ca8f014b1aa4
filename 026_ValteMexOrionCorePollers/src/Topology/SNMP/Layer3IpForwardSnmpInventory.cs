/*
 * Inventory for IP-FORWARD-MIB routing support. DoInventory validates the settings and keeps them
 * in InventorySettings. It then asks the base class to test the single Layer3IpForwardTable poller
 * in DetectPollers and returns the outcome in the result type from CreateResultInstance.
 */
namespace ValteMex.Orion.Core.Pollers.Topology.SNMP
{
    using System.Collections.Generic;
    using ValteMex.Orion.Pollers.Framework;
    using ValteMex.Orion.Pollers.Framework.SNMP;

    /// <summary>
    /// SNMP inventory implementation for pollers, that return topology information via IP-FORWARD-MIB (RFC2096).
    /// </summary>
    public class Layer3IpForwardSnmpInventory : SnmpInventoryBase
    {
        public SnmpInventorySettings InventorySettings { get; set; }

        /// <summary>
        /// Only the pollers listed here are handed to the base detection.
        /// </summary>
        internal List<TopologyPollerBase> DetectPollers = new List<TopologyPollerBase>
        { 
            new Layer3IpForwardTable()
        };

        protected override InventoryResultBase CreateResultInstance()
        {
            return new InventoryPollersResult();
        }

        protected override InventoryResultBase DoInventory(InventorySettingsBase inventorySettings)
        {
            InventorySettings = SettingsHelper.ValidateInventorySettings<SnmpInventorySettings>(inventorySettings);

            // This uses the validated settings kept in the property, so validation has to run
            // before detection.
            return base.DetectSupportedPollers(DetectPollers, InventorySettings, false);
        }
    }
}
