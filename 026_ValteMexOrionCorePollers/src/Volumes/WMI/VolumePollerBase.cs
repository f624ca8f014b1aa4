/*
 * Serves as the shared base for WMI volume pollers, answering inventory checks and routing poll
 * requests to subclasses. Inventory first validates the global, node and credential inputs into
 * inherited properties, then reports support based only on the Windows version in the inventory
 * settings. Polling casts the generic settings to the WMI volume type and hands them to the
 * abstract overload. Each recorded duration also feeds a WMI volume average counter. A shared WMI
 * connection comes from the grouping state, if one has been set.
 */
using ValteMex.Orion.Core.Pollers.Volumes.Settings;
using ValteMex.Orion.Core.SharedCredentials;
using ValteMex.Orion.Core.SharedCredentials.Credentials;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Pollers.Framework.WMI;
using ValteMex.Net.WMI;
using ValteMex.Orion.Common;

namespace ValteMex.Orion.Core.Pollers.Volumes.WMI
{
    public abstract class VolumePollerBase : WmiPollerBase, IInventory
    {
        protected VolumeGroupingStateData GroupingStateData { get; set; }

        public VolumePollerBase(string pollerType, string resultType) : base(pollerType, resultType)
        {
        }

        public WmiConnection GetSharedConnection()
        {
            // With no grouping state assigned, callers get null instead of a connection.
            if (GroupingStateData != null)
                return GroupingStateData.GetSharedConnection();
            
            return null;
        }

        public InventoryResultBase DoInventory(GlobalSettingsBase globalSettings, SettingsBase nodeSettings, InventorySettingsBase inventorySettings,
                    Credential credentials)
        {
            // The validated values go to inherited properties rather than being passed on, since
            // DoInventoryInternal reads only inventorySettings.
            Globals = SettingsHelper.ValidateGlobalSettings<WmiGlobalSettings>(globalSettings);
            Settings = SettingsHelper.ValidateSettings<WmiSettings>(nodeSettings);
            Credentials = SettingsHelper.ValidateCredentials<UsernamePasswordCredential>(credentials);

            return DoInventoryInternal(inventorySettings);
        }

        protected InventoryResultBase DoInventoryInternal(InventorySettingsBase inventorySettings)
        {
            var wmiInventorySettings = SettingsHelper.ValidateInventorySettings<WmiInventorySettings>(inventorySettings);
            // The outcome is Success even when the version is unsupported; only IsSupported
            // carries the answer.
            var isSupported = OSVersionHelper.IsWindows2000OrAbove(wmiInventorySettings.WindowsVersion);

            return new InventoryPollerResult
            {
                IsSupported = isSupported,
                Outcome = ResultState.Success
            };
        }

        protected override void RecordDuration(long elapsedTicks)
        {
            base.RecordDuration(elapsedTicks);
            PollerPerfCounters.Instance.IncreaseAvgWmiVolumePollerDuration(elapsedTicks);
        }

        protected override PollerResultBase DoPoll(PollerSettingsBase pollerSettings)
        {
            // A direct cast, so a settings object of any other type throws InvalidCastException
            // here.
            WmiVolumePollerSetting settings = (WmiVolumePollerSetting) pollerSettings;
            return DoPoll(settings);
        }

        protected abstract PollerResultBase DoPoll(WmiVolumePollerSetting pollerSettings);
    }
}
