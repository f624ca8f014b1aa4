/*
 * Provides the shared plumbing for SNMP pollers that collect a node's IP addresses and turns a
 * poll into an inventory verdict. The public DoInventory validates global, node, credential and
 * inventory settings into base properties, then calls the virtual DoInventory, which runs DoPoll.
 * DoPoll validates and stores the poller settings before handing off to the subclass's
 * parameterless DoPoll. Settings must therefore be assigned before polling, because ObjectSubType,
 * Caption and IpAddress read PollerSettings.
 */
using ValteMex.Orion.Common;
using ValteMex.Orion.Core.Pollers.Node.IPAddresses.Settings;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Pollers.Framework.SNMP;

namespace ValteMex.Orion.Core.Pollers.Node.IPAddresses
{
    /// <summary>
    /// Base class for IPAddress pollers.
    /// </summary>
    public abstract class IPAddressesPollerBase : SnmpPollerBase, IInventory
    {
        /// <summary>
        /// Settable so a different helper instance can be supplied before polling.
        /// </summary>
        private IPAddressesHelper helper = new IPAddressesHelper();
        public IPAddressesHelper Helper
        {
            get { return helper; }
            set { helper = value; }
        }

        /// <summary>
        /// Gets or sets poller settings
        /// </summary>
        /// <value>
        /// Poller settings.
        /// </value>
        protected IPAddressesPollerSettings PollerSettings { get; set; }

        /// <summary>
        /// Stored during inventory but not read elsewhere in this class.
        /// </summary>
        protected InventorySettingsBase InventorySettings { get; set; }

        public string ObjectSubType
        {
            // Like Caption and IpAddress, returns an empty string when the settings object or the
            // value is null, so callers never see null.
            get { return PollerSettings != null && PollerSettings.ObjectSubType != null ? PollerSettings.ObjectSubType : string.Empty; }
        }

        public string Caption
        {
            get { return PollerSettings != null && PollerSettings.Caption != null ? PollerSettings.Caption : string.Empty; }
        }

        public string IpAddress
        {
            get { return PollerSettings != null && PollerSettings.IpAddress != null ? PollerSettings.IpAddress : string.Empty; }
        }

        protected override PollerResultBase CreateResultInstance()
        {
            return new Results.IPAddressesResults();
        }

        /// <summary>
        /// Do the IP addresses inventory.
        /// </summary>
        /// <returns>
        /// Inventory result.
        /// </returns>
        protected virtual InventoryPollerResult DoInventory()
        {
            try
            {
                // Polls with no poller settings; a Success outcome maps to supported, and any
                // other outcome maps to not supported.
                var poll = DoPoll(null);
                return (poll).Outcome == ResultState.Success? InventoryPollerResult.SupportedResult : InventoryPollerResult.NotSupportedResult;
            }
            catch (SnmpResponseException sre)
            {
                // SNMP error number 31002 is reported as not supported rather than as a failure.
                // Any other SNMP response error is rethrown for the public overload to handle.
                if (sre.ErrorNumber == 31002u)
                    return InventoryPollerResult.NotSupportedResult;
                throw;
            }
        }

        /// <summary>
        /// Overridden to discover supported node properties and fill the inventory InventorySettingsBase argument
        /// </summary>
        /// <param name="globalSettings">The global settings.</param>
        /// <param name="nodeSettings">The node settings.</param>
        /// <param name="inventorySettings">The settings.</param>
        /// <param name="credentials">The credentials.</param>
        /// <returns></returns>
        public InventoryResultBase DoInventory(GlobalSettingsBase globalSettings, SettingsBase nodeSettings, InventorySettingsBase inventorySettings, ValteMex.Orion.Core.SharedCredentials.Credential credentials)
        {
            Globals = SettingsHelper.ValidateGlobalSettings<SnmpGlobalSettings>(globalSettings);
            this.Settings = SettingsHelper.ValidateSettings<SnmpSettings>(nodeSettings);
            Credentials = SettingsHelper.ValidateCredentials<ValteMex.Orion.Core.Models.Credentials.SnmpCredentials>(credentials);
          
            InventorySettings = SettingsHelper.ValidateInventorySettings<InventorySettingsBase>(inventorySettings);

            try
            {
                return DoInventory();
                
            }
            catch (SnmpResponseException ex)
            {
                // SNMP response errors that escape inventory become an unsupported, failed result
                // that carries the device's error number and message. Other exception types
                // propagate to the caller.
                var result = new InventoryPollerResult();
                result.IsSupported = false;
                result.Outcome = ResultState.Failed;
                result.Error = new ResultError(ex.ErrorNumber, ex.Message);
                return result;
            }
           
        }

        protected override PollerResultBase DoPoll(PollerSettingsBase pollerSettings)
        {
            // Settings are stored before the subclass poll runs so that its reads of IpAddress and
            // the other properties see the current values.
            PollerSettings = SettingsHelper.ValidatePollerSettings<IPAddressesPollerSettings>(pollerSettings);

            return DoPoll();
        }

        /// <summary>
        /// Overridden to poll IPAddressesPoller properties.
        /// </summary>
        /// <returns>Poller result.</returns>
        protected abstract PollerResultBase DoPoll();
    }
}
