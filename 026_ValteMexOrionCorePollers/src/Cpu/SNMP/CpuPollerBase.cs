using ValteMex.Orion.Core.Models.Credentials;
using ValteMex.Orion.Core.Pollers.Cpu.Settings;
using ValteMex.Orion.Core.SharedCredentials;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Pollers.Framework.SNMP;

namespace ValteMex.Orion.Core.Pollers.Cpu.SNMP
{
	/// <summary>
	/// Base for SNMP CPU pollers that also answer inventory: unless a poller probes the device its
	/// own way, it counts as supported when a real poll of the node succeeds.
	/// </summary>
	public abstract class CpuPollerBase : SnmpPollerBase, IInventory
	{
		protected CpuPollerSetting PollerSettings { get; set; }

		protected SnmpInventorySettings InventorySettings { get; set; }

		protected override PollerResultBase DoPoll(PollerSettingsBase pollerSettings)
		{
			PollerSettings = pollerSettings == null ? new CpuPollerSetting() : SettingsHelper.ValidatePollerSettings<CpuPollerSetting>(pollerSettings);
			return DoPoll();
		}

		protected abstract PollerResultBase DoPoll();

		protected override void RecordDuration(long elapsedTicks)
		{
			base.RecordDuration(elapsedTicks);
			PollerPerfCounters.Instance.IncreaseAvgSnmpCpuPollerDuration(elapsedTicks);
		}

		/// <summary>
		/// Error 31002 (the OIDs are missing on the device) means not supported; other SNMP errors
		/// are rethrown.
		/// </summary>
		protected virtual InventoryPollerResult DoInventory()
		{
			try
			{
				PollerSettings = new CpuPollerSetting();
				var result = DoPoll();
				return result.Outcome == ResultState.Success ? InventoryPollerResult.SupportedResult : InventoryPollerResult.NotSupportedResult;
			}
			catch (SnmpResponseException snmpEx)
			{
				if (snmpEx.ErrorNumber == 31002)
				{
					return InventoryPollerResult.NotSupportedResult;
				}
				throw;
			}
		}

		public InventoryResultBase DoInventory(GlobalSettingsBase globalSettings, SettingsBase nodeSettings, InventorySettingsBase inventorySettings, Credential credentials)
		{
			Globals = SettingsHelper.ValidateGlobalSettings<SnmpGlobalSettings>(globalSettings);
			Settings = SettingsHelper.ValidateSettings<SnmpSettings>(nodeSettings);
			Credentials = SettingsHelper.ValidateCredentials<SnmpCredentials>(credentials);
			InventorySettings = SettingsHelper.ValidateInventorySettings<SnmpInventorySettings>(inventorySettings);

			try
			{
				return DoInventory();
			}
			catch (SnmpResponseException snmpResponseException)
			{
				return new InventoryPollerResult { IsSupported = false, Outcome = ResultState.Failed, Error = new ResultError(snmpResponseException.ErrorNumber, snmpResponseException.Message) };
			}
		}
	}
}
