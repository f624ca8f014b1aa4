using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Models.Discovery;
using ValteMex.Orion.Core.Models.Enums;

namespace ValteMex.Orion.Discovery.Job
{
    /// <summary>
    /// The job detail configuration of a discovery job: the job's settings and the job description
    /// of every discovery plugin that takes part.
    /// </summary>
    [DataContract(Name = "OrionDiscoveryJobDescription", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public class OrionDiscoveryJobDescription
    {
        [DataMember]
        public int EngineId { get; set; }

        [DataMember]
        public int? ProfileId { get; set; }

        [DataMember]
        public int HopCount { get; set; }

        [DataMember]
        public TimeSpan IcmpTimeout { get; set; }

        [DataMember]
        public DiscoveryCommonSnmpConfiguration SnmpConfiguration { get; set; }

        [DataMember]
        public bool DisableICMP { get; set; }

        [DataMember]
        public bool VulnerabilityCheckDisabled { get; set; }

        /// <summary>
        /// The protocol a node found over both SNMP and WMI is polled with.
        /// </summary>
        [DataMember]
        public PreferredPollingMethod PreferredPollingMethod { get; set; }

        [DataMember]
        public int MaxThreadsInDetectionPhase { get; set; }

        [DataMember]
        public int MaxThreadsInInventoryPhase { get; set; }

        [DataMember]
        public DiscoveryPluginItems<DiscoveryPluginJobDescriptionBase> PluginJobDescriptions { get; set; }

        public OrionDiscoveryJobDescription()
        {
            SnmpConfiguration = new DiscoveryCommonSnmpConfiguration();
            PluginJobDescriptions = new DiscoveryPluginItems<DiscoveryPluginJobDescriptionBase>();
        }
    }
}
