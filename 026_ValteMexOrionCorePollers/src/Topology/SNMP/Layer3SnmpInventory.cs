/*
 * Inventory for RFC2011 IP-to-media support. DoInventory validates the settings, stores them, and
 * has the base class test the single Layer3IpNetToMedia poller. That poller's own DoInventory runs
 * the actual probe.
 */
namespace ValteMex.Orion.Core.Pollers.Topology.SNMP
{
    using System.Collections.Generic;
    using ValteMex.Orion.Pollers.Framework;
    using ValteMex.Orion.Pollers.Framework.SNMP;

    /// <summary>
    /// SNMP inventory implementation for pollers, that return topology information via RFC2011.
    /// </summary>
    public class Layer3SnmpInventory : SnmpInventoryBase
    {
        public SnmpInventorySettings InventorySettings { get; set; }

        /// <summary>
        /// Only this one poller is handed to DetectSupportedPollers.
        /// </summary>
        internal List<TopologyPollerBase> DetectPollers = new List<TopologyPollerBase>
        { 
            new Layer3IpNetToMedia()
        };

        protected override InventoryResultBase CreateResultInstance()
        {
            return new InventoryPollersResult();
        }

        protected override InventoryResultBase DoInventory(InventorySettingsBase inventorySettings)
        {
            InventorySettings = SettingsHelper.ValidateInventorySettings<SnmpInventorySettings>(inventorySettings);

            // Validation runs before detection, and the stored, validated settings are what
            // detection receives.
            return base.DetectSupportedPollers(DetectPollers, InventorySettings, false);
        }
    }
}
