using ValteMex.Orion.Core.Models.Credentials;
using ValteMex.Orion.Core.SharedCredentials;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Pollers.Framework.SNMP;

namespace ValteMex.Orion.Core.Pollers.Node.SNMP
{
    /// <summary>
    /// Base for asynchronous SNMP node pollers that can also run inventory through the IInventory
    /// interface.
    /// </summary>
    public abstract class NodePollerAsyncBase : SnmpPollerAsyncBase, IInventory
    {
        /// <summary>
        /// Executes inventory on the instance.
        /// </summary>
        /// <param name="inventorySettings">SNMP inventory settings.</param>
        /// <returns>Inventory results.</returns>
        protected abstract InventoryResultBase DoInventory(InventorySettingsBase inventorySettings);

        /// <summary>
        /// Records duration of polling
        /// </summary>
        /// <param name="elapsedTicks">Duration of polling in Ticks.</param>
        protected override void RecordDuration(long elapsedTicks)
        {
            // Calls the base first, then also feeds the SNMP node-poller average duration counter.
            base.RecordDuration(elapsedTicks);

            PollerPerfCounters.Instance.IncreaseAvgSnmpNodePollerDuration(elapsedTicks);
        }
 
        #region IInventory members

        /// <summary>
        /// Executes inventory with the provided parameters.
        /// </summary>
        /// <param name="globalSettings">Global settings collection.</param>
        /// <param name="nodeSettings">Node-wide settings.</param>
        /// <param name="inventorySettings">Inventory specific settings.</param>
        /// <param name="credentials">Credential settings.</param>
        /// <returns>Inventory result.</returns>
        public InventoryResultBase DoInventory(GlobalSettingsBase globalSettings, SettingsBase nodeSettings, InventorySettingsBase inventorySettings, Credential credentials)
        {
            // These assignments must come before the abstract DoInventory, which reads Globals,
            // Settings and Credentials. Each helper validates the type the name suggests.
            Globals = SettingsHelper.ValidateGlobalSettings<SnmpGlobalSettings>(globalSettings);
            Settings = SettingsHelper.ValidateSettings<SnmpSettings>(nodeSettings);
            Credentials = SettingsHelper.ValidateCredentials<SnmpCredentials>(credentials);

            return DoInventory(inventorySettings);
        }

        #endregion
    }
}
