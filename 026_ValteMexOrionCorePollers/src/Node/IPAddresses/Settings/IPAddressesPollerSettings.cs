/*
 * Carries three string settings for a poller on top of a shared settings base, marked for both
 * runtime and data-contract serialization.
 */
using System;
using System.Management;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Pollers.Node.IPAddresses.Settings
{
    /// <summary>
    /// The explicit contract name and namespace keep the serialized form fixed even if the class is
    /// renamed.
    /// </summary>
    [Serializable]
    [DataContract(Name = "IPAddressesPollerSettings", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public class IPAddressesPollerSettings : ValteMex.Orion.Pollers.Framework.PollerSettingsBase
    {
        [DataMember]
        public string ObjectSubType { get; set; }

        [DataMember]
        public string Caption { get; set; }

        [DataMember]
        public string IpAddress { get; set; }

        /// <summary>
        /// Chains with empty strings, so a default-constructed instance has no null properties.
        /// </summary>
        public IPAddressesPollerSettings() : this(string.Empty, string.Empty, string.Empty) { }
        public IPAddressesPollerSettings(string objectSubType, string caption, string ipAddress)
        {
            Caption = caption;
            IpAddress = ipAddress;
            ObjectSubType = objectSubType;
        }
    }
}
