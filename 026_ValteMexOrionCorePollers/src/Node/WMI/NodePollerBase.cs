/*
 * Runs WMI node inventory: the public inventory entry validates global settings, node settings and
 * credentials, stores them in inherited state, then hands the inventory settings to the subclass's
 * protected overload. Timing is recorded by the base and also fed into a WMI node poller average
 * counter.
 */
namespace ValteMex.Orion.Core.Pollers.Node.WMI
{
    #region Usings

    using ValteMex.Orion.Core.SharedCredentials;
    using ValteMex.Orion.Core.SharedCredentials.Credentials;
    using ValteMex.Orion.Pollers.Framework;
    using ValteMex.Orion.Pollers.Framework.WMI;

    #endregion Usings

    public abstract class NodePollerBase : WmiPollerBase, IInventory
    {
        #region Abstract methods

        /// <summary>
        /// Subclasses implement the actual inventory here and can read Globals, Settings and
        /// Credentials, which the public overload sets beforehand.
        /// </summary>
        protected abstract InventoryResultBase DoInventory(InventorySettingsBase inventorySettings);

        #endregion Abstract methods

        public NodePollerBase(string pollerType, string resultType)
            : base(pollerType, resultType)
        {
        }

        #region IInventory

        public InventoryResultBase DoInventory(GlobalSettingsBase globalSettings, SettingsBase nodeSettings, InventorySettingsBase inventorySettings, Credential credentials)
        {
            // All three validations run before any inventory work, so the overload always sees
            // stored values of the expected WMI and username-password types.
            Globals = SettingsHelper.ValidateGlobalSettings<WmiGlobalSettings>(globalSettings);
            Settings = SettingsHelper.ValidateSettings<WmiSettings>(nodeSettings);
            Credentials = SettingsHelper.ValidateCredentials<UsernamePasswordCredential>(credentials);

            return DoInventory(inventorySettings);
        }

        #endregion IInventory

        protected override void RecordDuration(long elapsedTicks)
        {
            base.RecordDuration(elapsedTicks);

            // The same elapsed ticks go to the node-specific average after the base recording.
            PollerPerfCounters.Instance.IncreaseAvgWmiNodePollerDuration(elapsedTicks);
        }
    }
}
