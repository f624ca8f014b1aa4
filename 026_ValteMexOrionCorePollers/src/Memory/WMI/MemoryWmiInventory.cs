/*
 * Detects which WMI memory pollers a Windows node supports. It validates the WMI inventory
 * settings and runs the base detection over a fixed list of candidate pollers.
 */
using System;
using System.Collections.Generic;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Pollers.Framework.WMI;

namespace ValteMex.Orion.Core.Pollers.Memory.WMI
{
    /// <summary>
    /// Provide support detection for WMI memory poller
    /// </summary>
    public class MemoryWmiInventory : WmiInventoryBase
    {
        /// <summary>
        /// The candidates are the physical-memory and virtual-memory pollers, each built without a
        /// cached connection.
        /// </summary>
        internal List<MemoryPollerBase> DetectPollers = new List<MemoryPollerBase>()
        {
            new WmiMemoryWindowsPoller(),
            new WmiMemoryVirtualPoller(),
        };

        public WmiInventorySettings InventorySettings { get; set; }

        protected override InventoryResultBase CreateResultInstance()
        {
            return new InventoryPollersResult();
        }

        protected override InventoryResultBase DoInventory(InventorySettingsBase inventorySettings)
        {
            // Each call stores the validated settings in the public property.
            InventorySettings = inventorySettings.ValidateInventorySettings<WmiInventorySettings>();

            // A missing WindowsVersion is rejected because both candidates decide support from it.
            if(InventorySettings.WindowsVersion == null)
            {
                throw new ArgumentException("Missing Version in inventorySettings", "inventorySettings");
            }

            return DetectSupportedPollers(DetectPollers, InventorySettings, false);
        }
    }
}
