/*
 * Inventories port-map pollers for a device. After validating the settings as VLAN-ID inventory
 * settings, it passes the candidate list below, in its listed order, to the base class's
 * DetectSupportedPollers. The result is returned as an InventoryPollersResult.
 */
using System.Collections.Generic;
using ValteMex.Orion.Core.Pollers.Topology.Settings;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Pollers.Framework.SNMP;

namespace ValteMex.Orion.Core.Pollers.Topology.SNMP
{
    /// <summary>
    /// Inventories <see cref="PortsPollerBase"/> implementations for a device
    /// </summary>
    internal class PortsSnmpInventory : SnmpInventoryBase
    {
        /// <summary>
        /// The list is built per inventory instance, so each candidate poller here is a fresh
        /// object with no saved credentials state.
        /// </summary>
        internal List<PortsPollerBase> DetectPollers = new List<PortsPollerBase>()
        {
            new PortsJuniperExVlan(),
            new Ports3Com(),
            new PortsDot1dBase(),
            new PortsDot1qVlanEgressPorts(),
            new PortsDot1dBaseNoVLANs(),
        };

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
    }
}
