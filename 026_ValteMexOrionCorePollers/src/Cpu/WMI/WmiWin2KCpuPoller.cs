/*
 * Sends one WMI query for LoadPercentage of every Win32_Processor instance and stores each row's
 * value under a running index in a MultiCoreCpuLoadResult. Inventory sends no query at all: it
 * decides support from the Windows version carried in the WMI inventory settings.
 */
using ValteMex.Net.WMI;
using ValteMex.Orion.Common;
using ValteMex.Orion.Pollers.Framework;
using System.Management;

namespace ValteMex.Orion.Core.Pollers.Cpu.WMI
{
	/// <summary>
	/// Per-processor load from Win32_Processor.LoadPercentage, for Windows 2000, which has no
	/// formatted performance counter classes.
	/// </summary>
	public class WmiWin2KCpuPoller : CpuPollerBase
	{
		public const string PollerType = "N.Cpu.WMI.Windows2000";

		public WmiWin2KCpuPoller()
			: base(PollerType, typeof(MultiCoreCpuLoadResult).Name)
		{ }

		protected override PollerResultBase CreateResultInstance()
		{
			return new MultiCoreCpuLoadResult();
		}

		/// <summary>
		/// The poller settings argument is not read; every poll runs the same query.
		/// </summary>
		protected override PollerResultBase DoPoll(PollerSettingsBase pollerSettings)
		{
			// Processors are numbered by the order of the rows, from 0.
			MultiCoreCpuLoadResult retVal = new MultiCoreCpuLoadResult();
			const string propertyName = "LoadPercentage";

			SelectQuery query = WmiQueryBuilder.GetSelectQuery("Win32_Processor", new string[] { propertyName });
			WmiRequest wmiRequest = CreateWmiRequest(query);
			using (var dataReader = Manager.Query(wmiRequest))
			{
				// Index 0 is the first row returned, 1 the second, and so on; with two processors
				// the result holds keys 0 and 1.
				int cpu = 0;
				while (dataReader.Read())
				{
					retVal.CpuLoadPerIndex.Add(cpu, dataReader.ReadValue<ushort>(propertyName));
					cpu++;
				}
			}
			// A query that returns no rows still ends here, giving Success with an empty per-index
			// map.
			retVal.Outcome = ResultState.Success;
			return retVal;
		}

		protected override InventoryResultBase DoInventory(InventorySettingsBase inventorySettings)
		{
			var inventorySettingsTyped = SettingsHelper.ValidateInventorySettings<WmiInventorySettings>(inventorySettings);
			// Outcome is Success whether or not the version qualifies, so a newer Windows yields a
			// successful "not supported" answer rather than a failure.
			var supported = OSVersionHelper.IsWindows2000OrBelow(inventorySettingsTyped.WindowsVersion);
			return new InventoryPollerResult { IsSupported = supported, Outcome = ResultState.Success };
		}
	}
}
