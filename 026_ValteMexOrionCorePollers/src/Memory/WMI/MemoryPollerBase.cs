/*
 * Runs inventory for WMI memory pollers. The public DoInventory validates the global settings,
 * node settings and credentials into their expected WMI and username-password types. It stores
 * them in inherited properties, then hands the inventory settings to the protected abstract
 * overload that subclasses implement.
 */
using System;
using ValteMex.Net.WMI;
using ValteMex.Orion.Core.SharedCredentials;
using ValteMex.Orion.Core.SharedCredentials.Credentials;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Pollers.Framework.WMI;

namespace ValteMex.Orion.Core.Pollers.Memory.WMI
{
    public abstract class MemoryPollerBase : WmiPollerBase, IInventory
    {
        protected WmiConnection GroupingCachedConnection { get; set; }

        public MemoryPollerBase(string pollerType, string resultType) : base(pollerType, resultType) {}

        public InventoryResultBase DoInventory(GlobalSettingsBase globalSettings, SettingsBase nodeSettings,
            InventorySettingsBase inventorySettings, Credential credentials)
        {
            // Each value is validated and stored before delegating, so the overload sees this
            // call's settings.
            Globals = SettingsHelper.ValidateGlobalSettings<WmiGlobalSettings>(globalSettings);
            Settings = SettingsHelper.ValidateSettings<WmiSettings>(nodeSettings);
            Credentials = SettingsHelper.ValidateCredentials<UsernamePasswordCredential>(credentials);

            return DoInventory(inventorySettings);
        }

        /// <summary>
        /// Called after the public overload has set Globals, Settings and Credentials.
        /// </summary>
        protected abstract InventoryResultBase DoInventory(InventorySettingsBase inventorySettings);
    }
}
