/*
 * Base for SNMP node pollers that also take part in inventory. The public DoInventory validates
 * global settings, node settings and credentials, stores them in the inherited Globals, Settings
 * and Credentials, then calls the subclass's protected overload. Those properties must be filled
 * before a subclass uses them, so the overload should only be reached through this entry point.
 */
namespace ValteMex.Orion.Core.Pollers.Node.SNMP
{
    using ValteMex.Orion.Core.Models.Credentials;
    using ValteMex.Orion.Core.Pollers.Node.Results;
    using ValteMex.Orion.Core.SharedCredentials;
    using ValteMex.Orion.Pollers.Framework;
    using ValteMex.Orion.Pollers.Framework.SNMP;

    public abstract class NodePollerBase : SnmpPollerBase, IInventory
    {
        protected override void RecordDuration(long elapsedTicks)
        {
            base.RecordDuration(elapsedTicks);
            // Adds the duration to the SNMP node poller counter after the base has recorded it.
            PollerPerfCounters.Instance.IncreaseAvgSnmpNodePollerDuration(elapsedTicks);
        }

        protected abstract InventoryResultBase DoInventory(InventorySettingsBase inventorySettings);

        public InventoryResultBase DoInventory(
            GlobalSettingsBase globalSettings,
            SettingsBase nodeSettings,
            InventorySettingsBase inventorySettings,
            Credential credentials)
        {
            // Each argument is narrowed to its SNMP type before any polling, so the subclass works
            // only with SnmpGlobalSettings, SnmpSettings and SnmpCredentials.
            Globals = SettingsHelper.ValidateGlobalSettings<SnmpGlobalSettings>(globalSettings);
            Settings = SettingsHelper.ValidateSettings<SnmpSettings>(nodeSettings);
            Credentials = SettingsHelper.ValidateCredentials<SnmpCredentials>(credentials);

            return DoInventory(inventorySettings);
        }
    }
}
