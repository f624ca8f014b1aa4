/*
 * Timing and name-resolution switches for one poll.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Pollers.Node.ResponseTime.Settings
{
    [DataContract(Name = "NodeResponseTimePollingSettings", Namespace = ValteMex.Orion.Pollers.Framework.PollerSettingsBase.XmlNamespace)]
    [Serializable]
    public class NodeResponseTimePollingSettings
    {
        /// <summary>
        /// The Default constants are not applied here, so a new instance holds 0 and false until
        /// its properties are set.
        /// </summary>
        public const int DefaultFastPollInterval = 120;
        public const int DefaultFastPollSleep = 10;
        public const bool DefaultEnableRDNS = true;
        public const bool DefaultResolveByNetbios = true;
        public const bool Default = true;
        [DataMember]
        public int FastPollIntervalInSeconds { get; set; }
        [DataMember]
        public int FastPollSleepIntervalInSeconds { get; set; }
        [DataMember]
        public bool EnableRDNS { get; set; }
        [DataMember]
        public bool ResolveByNetbios { get; set; }
    }
}
