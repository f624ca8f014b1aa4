/*
 * Base for WMI CPU pollers that can take an inventory. The public DoInventory validates the global
 * settings, node settings and credentials, stores them in inherited state, and then hands off to
 * the derived class's DoInventory, which reads that state.
 */
using System.Management;

using ValteMex.Logging;
using ValteMex.Net.WMI;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Pollers.Framework.WMI;

namespace ValteMex.Orion.Core.Pollers.Cpu.WMI
{
	public abstract class CpuPollerBase : WmiPollerBase, IInventory
	{
		/// <summary>
		/// Implemented by derived pollers and called only after Globals, Settings and Credentials
		/// have been assigned.
		/// </summary>
		protected abstract InventoryResultBase DoInventory(InventorySettingsBase inventorySettings);

		public CpuPollerBase(string pollerType, string resultType) : base(pollerType, resultType)
		{
		}

		public InventoryResultBase DoInventory(GlobalSettingsBase globalSettings, SettingsBase nodeSettings, InventorySettingsBase inventorySettings, ValteMex.Orion.Core.SharedCredentials.Credential credentials)
		{
			this.Globals = SettingsHelper.ValidateGlobalSettings<WmiGlobalSettings>(globalSettings);
			this.Settings = SettingsHelper.ValidateSettings<WmiSettings>(nodeSettings);
			this.Credentials = SettingsHelper.ValidateCredentials<ValteMex.Orion.Core.SharedCredentials.Credentials.UsernamePasswordCredential>(credentials);

			// Must come after the three assignments above.
			return DoInventory(inventorySettings);
		}

		protected override void RecordDuration(long elapsedTicks)
		{
			base.RecordDuration(elapsedTicks);
			// Adds the same elapsed ticks to the CPU-specific average WMI duration counter.
			PollerPerfCounters.Instance.IncreaseAvgWmiCpuPollerDuration(elapsedTicks);
		}
	}
}
