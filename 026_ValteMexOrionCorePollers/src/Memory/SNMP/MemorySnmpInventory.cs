/*
 * Finds which SNMP memory pollers a node supports. It validates the inventory settings, requires a
 * non-empty SysObjectID, and passes a fixed list of 33 memory poller candidates to the inherited
 * DetectSupportedPollers, which returns an InventoryPollersResult. The validated settings stay
 * available on a public property after the call.
 */
using System;
using System.Collections.Generic;
using ValteMex.Orion.Common;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Pollers.Framework.SNMP;

namespace ValteMex.Orion.Core.Pollers.Memory.SNMP
{
	public class MemorySnmpInventory : SnmpInventoryBase
	{
		#region public properties
		public SnmpInventorySettings InventorySettings { get; set; }
		#endregion

		protected override InventoryResultBase CreateResultInstance()
		{
			return new InventoryPollersResult();
		}

		protected override InventoryResultBase DoInventory(InventorySettingsBase inventorySettings)
		{
			InventorySettings = SettingsHelper.ValidateInventorySettings<SnmpInventorySettings>(inventorySettings);

            // Both null and empty are rejected, and an ArgumentException is thrown instead of a
            // result, so a missing SysObjectID never reaches the candidates.
            if (string.IsNullOrEmpty(InventorySettings.SysObjectID))
            {
                throw new ArgumentException("Missing SysObjectID in inventorySettings", "inventorySettings");
            }

			return DetectSupportedPollers<MemoryPollerBase>(DetectPollers, InventorySettings);
		}

		/// <summary>
		/// A field initializer, so each inventory object builds its own 33 poller instances. Their
		/// order here is the order handed to DetectSupportedPollers; adding a poller means adding
		/// an instance to this list.
		/// </summary>
		internal List<MemoryPollerBase> DetectPollers = new List<MemoryPollerBase> {
			new MemoryF5BigIpDashboard(),
			new MemoryCiscoGen4(),
			new MemoryCiscoGen3SystemMemory(),
			new MemoryCiscoGen3(),
			new MemoryCiscoGen1(),
			new MemoryCpqHostPhysicalMemory(),
			new MemoryNetSnmpReal(),
			new MemoryHrStorage(),
			new MemoryHrSwRunPerf(),
			new MemoryCiscoFoundry(),
			new MemoryCiscoNexus(),
			new MemoryCiscoRapid(),
			new MemoryCiscoRiverDelta(),
			new MemoryJuniperSSGNetScreen(),
			new MemoryJuniperJunOS(),
			new MemoryJuniperERX(),
			new MemoryHpColubrisUsageInfo(),
            new MemoryAlaxala6700s(),
            new MemoryAlaxala6600s(),
            new MemoryAlaxala6300s(),
            new MemoryAlaxala3640s(),
            new MemoryAlaxala3630s(),
            new MemoryAlaxala2530s(),
            new MemoryAlaxala2430s(),
            new MemoryAlaxala1250s(),
            new MemoryAlaxala1240s(),
			new MemoryHuaweiH3cSwitch(),
            new MemoryHuaweiH3cRouter(),
			new MemoryH3CGen2(),
			new MemoryH3CGen1(),
			new MemoryCiscoCadant(),
            new MemoryCiscoExtreme(),
			new MemoryApresiaAeos(),
		};
	}
}
