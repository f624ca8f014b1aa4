/*
 * Decides which WMI CPU pollers a Windows node supports. It validates the inventory settings,
 * requires a Windows version, and hands a fixed list of four candidate pollers to the inherited
 * DetectSupportedPollers, which returns an InventoryPollersResult. The validated settings are kept
 * on a public property for later reads.
 */
using System;
using System.Collections.Generic;
using ValteMex.Orion.Common;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Pollers.Framework.WMI;

namespace ValteMex.Orion.Core.Pollers.Cpu.WMI
{
	public class CpuWmiInventory : WmiInventoryBase
	{
		#region public properties

		public WmiInventorySettings InventorySettings { get; set; }

		#endregion

		#region IWmiInventory implementation

		protected override InventoryResultBase CreateResultInstance()
		{
			return new InventoryPollersResult();
		}

		protected override InventoryResultBase DoInventory(InventorySettingsBase inventorySettings)
		{
			// The null check must run before delegating: the Windows 2008 R2 candidate reads
			// WindowsVersion.Major without a null test, and the other candidates pass the version
			// to an OS version helper.
			InventorySettings = SettingsHelper.ValidateInventorySettings<WmiInventorySettings>(inventorySettings);
			if (InventorySettings.WindowsVersion == null)
			{
				throw new ArgumentException("Missing Version in inventorySettings", "inventorySettings");
			}
			return DetectSupportedPollers<CpuPollerBase>(DetectPollers, InventorySettings);
		}

		#endregion

		/// <summary>
		/// A field initializer, so each inventory instance gets its own poller objects. The list
		/// order is the order passed to DetectSupportedPollers.
		/// </summary>
		internal List<CpuPollerBase> DetectPollers = new List<CpuPollerBase>
        { new WmiPreFormattedCpuPollerWin2008R2(),
            new WmiPreFormattedCpuPoller(),
			new WmiWin2KCpuPoller(),
			new WmiRawCounterCpuPoller()
		};
	}
}
