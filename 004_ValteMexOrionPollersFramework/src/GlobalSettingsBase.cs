/*
 * Abstract serializable base for global poller settings. The KnownType attributes let the
 * data-contract serializer handle the SNMP, WMI and ICMP subclasses when a value is declared as
 * this base type.
 */
using System;
using System.Runtime.Serialization;

using ValteMex.Common;

namespace ValteMex.Orion.Pollers.Framework
{
    /// <summary>
    /// Represents the global settings .
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://schemas.valtemex.com/2008/Orion")]
    [KnownType(typeof(ValteMex.Orion.Pollers.Framework.SNMP.SnmpGlobalSettings))]
    [KnownType(typeof(ValteMex.Orion.Pollers.Framework.WMI.WmiGlobalSettings))]
    [KnownType(typeof(ValteMex.Orion.Pollers.Framework.ICMP.IcmpGlobalSettings))]
    public abstract class GlobalSettingsBase
    {
        /// <summary>
        /// IgnoreDataMember keeps LocalMode out of the data contract, so data-contract
        /// serialization does not write it.
        /// </summary>
        [IgnoreDataMember]
        public bool LocalMode { get; set; }
    }
}
