/*
 * A serializable assignment of a poller to a net object that starts enabled. Its data contract
 * uses the Orion contract namespace, and ToString gives a readable summary.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Common.Models
{
    /// <summary>
    /// One poller assigned to a net object (a row of the Pollers table).
    /// </summary>
    [DataContract(Name = "PollerAssignment", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    [Serializable]
    public class PollerAssignment
    {
        public PollerAssignment()
        {
            // New assignments are enabled unless set otherwise; the three-argument constructor
            // chains here, so it starts enabled too.
            this.Enabled = true;
        }

        public PollerAssignment(string netObjectType, int netObjectId, string pollerType)
            : this()
        {
            this.NetObjectType = netObjectType;
            this.NetObjectID = netObjectId;
            this.PollerType = pollerType;
        }

        [DataMember]
        public string PollerType { get; set; }

        [DataMember]
        public string NetObjectType { get; set; }

        [DataMember]
        public int NetObjectID { get; set; }

        [DataMember]
        public bool Enabled { get; set; }

        public override string ToString()
        {
            // For example, poller type "X", object type "N" and id 12 give "X on N:12 (Enabled:
            // True)".
            return string.Format("{0} on {1}:{2} (Enabled: {3})", PollerType, NetObjectType, NetObjectID, Enabled);
        }
    }
}
