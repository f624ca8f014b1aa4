/*
 * Data contract holding the community string and the SNMPv3 user, context, authentication and
 * privacy settings side by side; it does no checks, so any mix of members may be set.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Models.Credentials;

namespace ValteMex.Common.Snmp
{
    /// <summary>
    /// The SNMP credentials stored with a node: the community string for SNMPv1/v2c, the user and
    /// keys for SNMPv3.
    /// </summary>
    [DataContract(Name = "SnmpCredentials", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    [Serializable]
    public class SnmpCredentials
    {
        [DataMember]
        public string CommunityString { get; set; }

        [DataMember]
        public string SNMPv3UserName { get; set; }

        [DataMember]
        public string SnmpV3Context { get; set; }

        /// <summary>
        /// The two enum types come from the ValteMex.Orion.Core.Models.Credentials namespace.
        /// </summary>
        [DataMember]
        public SNMPv3AuthType SNMPv3AuthType { get; set; }

        [DataMember]
        public string SNMPv3AuthPassword { get; set; }

        /// <summary>
        /// The two IsPwd flags are plain booleans stored beside their passwords.
        /// </summary>
        [DataMember]
        public bool SNMPV3AuthKeyIsPwd { get; set; }

        [DataMember]
        public SNMPv3PrivacyType SNMPv3PrivacyType { get; set; }

        [DataMember]
        public string SNMPv3PrivacyPassword { get; set; }

        [DataMember]
        public bool SNMPV3PrivKeyIsPwd { get; set; }
    }
}
