using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Pollers.Framework.SNMP;
using System.Collections.Generic;

namespace ValteMex.Orion.Core.Pollers.Topology.SNMP
{
    internal class CdpSnmpInventory : SnmpInventoryBase
    {
        public SnmpInventorySettings InventorySettings { get; set; }

        #region Implementation of AgentPollerBase
        /// <summary>
        /// The result type is the generic poller list, filled from DetectPollers.
        /// </summary>
        protected override InventoryResultBase CreateResultInstance()
        {
            return new InventoryPollersResult();
        }

        protected override InventoryResultBase DoInventory(InventorySettingsBase inventorySettings)
        {
            // Settings are validated before detection so the wrong settings type fails early.
            InventorySettings = SettingsHelper.ValidateInventorySettings<SnmpInventorySettings>(inventorySettings);

            //Return list of poller types which this inventory supports
            return DetectSupportedPollers(DetectPollers, InventorySettings, false);
        }
        #endregion


        /// <summary>
        /// List of poller types which inventory poller detects as functional
        /// </summary>
        internal List<CdpTopology> DetectPollers = new List<CdpTopology> { new CdpTopology() };
    }
}
