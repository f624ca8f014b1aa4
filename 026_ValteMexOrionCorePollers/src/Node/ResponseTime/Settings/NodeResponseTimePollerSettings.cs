/*
 * Serialized per-poll settings that the servant reads.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.Pollers.Node.ResponseTime.Settings
{
    [DataContract(Name = "NodeResponseTimePollerSettings", Namespace = ValteMex.Orion.Pollers.Framework.PollerSettingsBase.XmlNamespace)]
    [Serializable]
    public class NodeResponseTimePollerSettings : PollerSettingsBase
    {
        [DataMember]
        public bool IsDynamic { get; set; }
        [DataMember]
        public string HostName { get; set; }
        /// <summary>
        /// Passed to the forward lookup for dynamic nodes.
        /// </summary>
        [DataMember]
        public int PreferredIPAddressType { get; set; }
        /// <summary>
        /// When false, a failed first probe does not trigger fast polling.
        /// </summary>
        [DataMember]
        public bool NodeStatusIsUp { get; set; }
        [DataMember]
        public NodeResponseTimePollingSettings PollingSettings { get; set; }
        /// <summary>
        /// Decides which result sections are filled and kept.
        /// </summary>
        [DataMember]
        public PolledDataFlags PolledData { get; set; }
        [DataMember]
        public string EngineHostname { get; set; }
        [DataMember]
        public int EnginePort { get; set; }
    }
}
