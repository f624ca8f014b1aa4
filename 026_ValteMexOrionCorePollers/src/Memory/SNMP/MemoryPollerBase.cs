/*
 * Base for SNMP memory pollers. It lets inventory reuse polling as a trial read. The public
 * DoInventory validates and stores the global, node, credential and inventory settings, then runs
 * a poll with null poller settings. A successful outcome means supported. An SNMP badValue error
 * or any other non-success outcome means not supported. Other SNMP response errors become a Failed
 * inventory result that carries the error number and message. Polling saves its settings in
 * PollerSettings before calling the subclass's parameterless DoPoll, which reads them from there.
 */
using System;
using ValteMex.Orion.Common;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Pollers.Framework.SNMP;
using ValteMex.Orion.Core.Models.Credentials;
using ValteMex.Orion.Core.SharedCredentials;
using ValteMex.Net.SNMP;

namespace ValteMex.Orion.Core.Pollers.Memory.SNMP
{
	public abstract class MemoryPollerBase : SnmpPollerBase, IInventory
	{
        #region protected properties
		/// <summary>
		/// Set on every poll; during inventory it is null, so subclass polls must not require it.
		/// </summary>
		protected PollerSettingsBase PollerSettings { get; set; }
        protected SnmpInventorySettings InventorySettings { get; set; }

        #endregion

        #region protected methods

        /// <summary>
        /// The settings are stored before the call so the parameterless overload can reach them.
        /// </summary>
        protected override PollerResultBase DoPoll(PollerSettingsBase pollerSettings)
        {
            PollerSettings = pollerSettings;
            return DoPoll();
        }

		protected abstract PollerResultBase DoPoll();

        /// <summary>
        /// The base recording runs first, then the same ticks are added to the SNMP memory poller
        /// average-duration counter.
        /// </summary>
        protected override void RecordDuration(long elapsedTicks)
        {
            base.RecordDuration(elapsedTicks);
            PollerPerfCounters.Instance.IncreaseAvgSnmpMemoryPollerDuration(elapsedTicks);
        }
        #endregion

		#region IInventory

		protected virtual InventoryPollerResult DoInventory()
		{
			try
			{
                // A trial poll with no poller settings; this path records PollerSettings as null.
                var result = DoPoll((PollerSettingsBase)null);
				return result.Outcome == ResultState.Success ? InventoryPollerResult.SupportedResult : InventoryPollerResult.NotSupportedResult;
			}
			catch (SnmpResponseException snmpEx) // is thrown by DoPoll() for polling results != NoError
			{
				if (snmpEx.ErrorNumber == 31002) //badValue - variable can be read, bad value returned, return not supported
				{
					return InventoryPollerResult.NotSupportedResult;
				}
				else
				{
					// Any other SNMP error is rethrown so the public overload can report it as a
					// failure rather than as unsupported.
					throw;
				}
			}
		}

		/// <summary>
		/// All four settings must validate before the trial poll, because the poll uses the stored
		/// globals, node settings and credentials. Only SnmpResponseException is turned into a
		/// result here; other exceptions pass through to the caller.
		/// </summary>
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
				// Failed differs from NotSupported: the device answered with an error, so support
				// could not be decided. The SNMP error number and message are kept for the caller.
				return new InventoryPollerResult { IsSupported = false, Outcome = ResultState.Failed, Error = new ResultError(snmpResponseException.ErrorNumber, snmpResponseException.Message) };
			}
		}
		#endregion
	}
}
