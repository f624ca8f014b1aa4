/*
 * Inventories spanning-tree pollers. The settings are validated as plain SNMP inventory settings,
 * and the single Layer2Dot1DStp candidate is passed to DetectSupportedPollers, whose answer is
 * returned as an InventoryPollersResult.
 */
using System.Collections.Generic;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Pollers.Framework.SNMP;

namespace ValteMex.Orion.Core.Pollers.Topology.SNMP
{
    internal class StpSnmpInventory : SnmpInventoryBase
    {
        internal List<TopologyPollerBase> detectPollers = new List<TopologyPollerBase>()
        {
            new Layer2Dot1DStp(),
        };

        private SnmpInventorySettings InventorySettings { get; set; }

        protected override InventoryResultBase DoInventory(InventorySettingsBase inventorySettings)
        {
            InventorySettings = SettingsHelper.ValidateInventorySettings<SnmpInventorySettings>(inventorySettings);
            return DetectSupportedPollers(detectPollers, InventorySettings, false);
        }

        protected override InventoryResultBase CreateResultInstance()
        {
            return new InventoryPollersResult();
        }
    }
}
