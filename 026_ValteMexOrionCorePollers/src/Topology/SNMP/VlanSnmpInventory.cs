/*
 * Detects which VLAN pollers a node supports. It validates the settings, then passes a fixed list
 * of four candidate pollers to DetectSupportedPollers with the final flag set to false.
 */
using System.Collections.Generic;

using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Pollers.Framework.SNMP;

namespace ValteMex.Orion.Core.Pollers.Topology.SNMP
{
    internal class VlanSnmpInventory : SnmpInventoryBase
    {
        public SnmpInventorySettings InventorySettings { get; set; }

        /// <summary>
        /// Handed to DetectSupportedPollers in this order.
        /// </summary>
        internal List<VlansPollerBase> DetectPollers = new List<VlansPollerBase> { new VlansJuniperExVlan(), new Vlans3Com(), new VlansDot1q(), new VlansVtpVlan() };

        protected override InventoryResultBase CreateResultInstance()
        {
            return new InventoryPollersResult();
        }

        protected override InventoryResultBase DoInventory(InventorySettingsBase inventorySettings)
        {
            InventorySettings = SettingsHelper.ValidateInventorySettings<SnmpInventorySettings>(inventorySettings);
            return DetectSupportedPollers(DetectPollers, InventorySettings, false);
        }
    }
}
