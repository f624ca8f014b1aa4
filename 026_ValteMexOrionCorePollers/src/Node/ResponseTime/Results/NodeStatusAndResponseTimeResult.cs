/*
 * Full outcome of one poll. It holds the reported address, whether the node is dynamic, DNS, the
 * observation time, and the status and response-time sections.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.Pollers.Node.ResponseTime.Results
{
    [DataContract(Name = "NodeStatusAndResponseTimeResult", Namespace = ValteMex.Orion.Pollers.Framework.PollerSettingsBase.XmlNamespace)]
    [Serializable]
    public class NodeStatusAndResponseTimeResult : PollerResultBase
    {
        [DataMember]
        public string IPAddress { get; set; }
        [DataMember]
        public bool IsDynamic { get; set; }
        [DataMember]
        public string DNS { get; set; }
        /// <summary>
        /// ResponseTime and Status are null when the polled-data flags did not request them.
        /// </summary>
        [DataMember]
        public NodeResponseTimeResult ResponseTime { get; set; }
        [DataMember]
        public NodeStatusResult Status { get; set; }
        [DataMember]
        public DateTime ObservationTime { get; set; }
        /// <summary>
        /// Set from the ICMP or SNMP exception's error number when a probe fails. It is left out of
        /// ToString.
        /// </summary>
        [DataMember]
        public uint? NoResponseErrorCode { get; set; }

        public override string ToString()
        {
            return string.Format("{0}, IPAddress: {1}, IsDynamic: {2}, DNS: {3}, ResponseTime: {4}, Status: {5}, ObservationTime: {6}",
                base.ToString(), IPAddress, IsDynamic, DNS, ResponseTime, Status, ObservationTime);
        }
    }
}
