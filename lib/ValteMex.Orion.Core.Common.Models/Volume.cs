/*
 * Data contract for one volume of a node, with its type, names, status and poll schedule; all
 * members are plain auto-properties marked DataMember.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Common.Snmp;

namespace ValteMex.Orion.Core.Common.Models
{
    /// <summary>
    /// A managed volume (a row of the Volumes table).
    /// </summary>
    [DataContract(Name = "Volume", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    [Serializable]
    public class Volume
    {
        [DataMember]
        public int ID { get; set; }

        [DataMember]
        public int NodeID { get; set; }

        [DataMember]
        public int VolumeIndex { get; set; }

        /// <summary>
        /// VolumeTypeID holds the enum value and VolumeType a separate string; nothing here keeps
        /// the two consistent.
        /// </summary>
        [DataMember]
        public VolumeType VolumeTypeID { get; set; }

        [DataMember]
        public string VolumeType { get; set; }

        [DataMember]
        public string VolumeTypeIcon { get; set; }

        [DataMember]
        public string VolumeDescription { get; set; }

        [DataMember]
        public string Caption { get; set; }

        [DataMember]
        public string FullName { get; set; }

        /// <summary>
        /// Status is an int here, whereas Node keeps its Status as a string.
        /// </summary>
        [DataMember]
        public int Status { get; set; }

        [DataMember]
        public DateTime NextPoll { get; set; }

        [DataMember]
        public DateTime NextRediscovery { get; set; }

        /// <summary>
        /// These intervals are ints, unlike the TimeSpan intervals on Node, and the code does not
        /// state their unit.
        /// </summary>
        [DataMember]
        public int PollInterval { get; set; }

        [DataMember]
        public int StatCollection { get; set; }

        [DataMember]
        public int RediscoveryInterval { get; set; }
    }
}
