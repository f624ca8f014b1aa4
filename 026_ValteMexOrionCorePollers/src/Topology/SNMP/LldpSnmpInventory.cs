/*
 * Inventory for LLDP support. DoInventory validates the settings, keeps them in InventorySettings,
 * and has the base class test the one LldpTopology poller in DetectPollers. That poller's own
 * two-step probe decides the result.
 */
namespace ValteMex.Orion.Core.Pollers.Topology.SNMP
{
    using System.Collections.Generic;
    using ValteMex.Orion.Pollers.Framework;
    using ValteMex.Orion.Pollers.Framework.SNMP;

    /// <summary>
    /// SNMP inventory implementation for pollers, that return topology information via LLDP-MIB (IEEE 802.1AB).
    /// </summary>
    internal class LldpSnmpInventory : SnmpInventoryBase
    {
        public SnmpInventorySettings InventorySettings { get; set; }

        /// <summary>
        /// This list is typed to LldpTopology rather than TopologyPollerBase, unlike the other
        /// inventories, but it is still passed to the same detection call.
        /// </summary>
        internal List<LldpTopology> DetectPollers = new List<LldpTopology>
        { 
            new LldpTopology()
        };

        protected override InventoryResultBase CreateResultInstance()
        {
            return new InventoryPollersResult();
        }

        protected override InventoryResultBase DoInventory(InventorySettingsBase inventorySettings)
        {
            InventorySettings = SettingsHelper.ValidateInventorySettings<SnmpInventorySettings>(inventorySettings);

            // Detection uses the validated settings stored above.
            return base.DetectSupportedPollers(DetectPollers, InventorySettings, false);
        }
    }
}
