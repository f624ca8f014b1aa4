/*
 * Data contract for a node, carrying its identity, SNMP settings and credentials, poll schedule,
 * latest status and performance figures, and the node's settings and volumes. Members are plain
 * auto-properties with no checks, and every one is marked DataMember, so all of them travel with
 * the contract. The constructor fills NodeSettings and Volumes with empty collections, so code
 * that creates a Node can add to them directly.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Models.Credentials;
using ValteMex.Orion.Core.Models.Enums;

namespace ValteMex.Orion.Core.Common.Models
{
    /// <summary>
    /// A managed node (a row of the Nodes table) as pollers and inventories see it.
    /// </summary>
    [DataContract(Name = "Node", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    [Serializable]
    public class Node
    {
        [DataMember]
        public int ID { get; set; }

        [DataMember]
        public string IpAddress { get; set; }

        /// <summary>
        /// SNMPPort is unsigned, so a negative port cannot be stored, but values above 65535 are
        /// not rejected.
        /// </summary>
        [DataMember]
        public uint SNMPPort { get; set; }

        [DataMember]
        public SNMPVersion SNMPVersion { get; set; }

        [DataMember]
        public string ObjectSubType { get; set; }

        [DataMember]
        public string MachineType { get; set; }

        [DataMember]
        public string Vendor { get; set; }

        [DataMember]
        public string VendorIcon { get; set; }

        [DataMember]
        public string EntityType { get; set; }

        [DataMember]
        public int EngineID { get; set; }

        [DataMember]
        public string Caption { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public DiscoveredNodeSubType NodeSubType { get; set; }

        [DataMember]
        public bool DynamicIP { get; set; }

        [DataMember]
        public string DNS { get; set; }

        [DataMember]
        public string SysName { get; set; }

        [DataMember]
        public string SysObjectID { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string Location { get; set; }

        [DataMember]
        public string Contact { get; set; }

        [DataMember]
        public string Status { get; set; }

        [DataMember]
        public string StatusLED { get; set; }

        [DataMember]
        public string GroupStatus { get; set; }

        [DataMember]
        public bool Allow64BitCounters { get; set; }

        /// <summary>
        /// This is typed with the SnmpCredentials class of the ValteMex.Common.Snmp namespace,
        /// written out in full.
        /// </summary>
        [DataMember]
        public ValteMex.Common.Snmp.SnmpCredentials ReadOnlyCredentials { get; set; }

        [DataMember]
        public DateTime NextPoll { get; set; }

        [DataMember]
        public DateTime NextRediscovery { get; set; }

        /// <summary>
        /// These three intervals are TimeSpan values, while RediscoveryInterval below is a plain
        /// int whose unit the code does not state.
        /// </summary>
        [DataMember]
        public TimeSpan PollInterval { get; set; }

        [DataMember]
        public TimeSpan StatCollection { get; set; }

        [DataMember]
        public TimeSpan TopologyPollInterval { get; set; }

        [DataMember]
        public int RediscoveryInterval { get; set; }

        /// <summary>
        /// The percent and memory figures are doubles and the load and response figures ints; the
        /// code sets no range on any of them.
        /// </summary>
        [DataMember]
        public double PercentLoss { get; set; }

        [DataMember]
        public double PercentMemoryUsed { get; set; }

        [DataMember]
        public double MemoryUsed { get; set; }

        [DataMember]
        public int CPULoad { get; set; }

        [DataMember]
        public int ResponseTime { get; set; }

        [DataMember]
        public int MinResponseTime { get; set; }

        [DataMember]
        public int MaxResponseTime { get; set; }

        [DataMember]
        public int AvgResponseTime { get; set; }

        /// <summary>
        /// The buffer members come in pairs of a ThisHour and a Today counter; nothing here resets
        /// them or adds them up.
        /// </summary>
        [DataMember]
        public int BufferNoMemThisHour { get; set; }

        [DataMember]
        public int BufferNoMemToday { get; set; }

        [DataMember]
        public int BufferSmMissThisHour { get; set; }

        [DataMember]
        public int BufferSmMissToday { get; set; }

        [DataMember]
        public int BufferMdMissThisHour { get; set; }

        [DataMember]
        public int BufferMdMissToday { get; set; }

        [DataMember]
        public int BufferBgMissThisHour { get; set; }

        [DataMember]
        public int BufferBgMissToday { get; set; }

        [DataMember]
        public int BufferLgMissThisHour { get; set; }

        [DataMember]
        public int BufferLgMissToday { get; set; }

        [DataMember]
        public int BufferHgMissThisHour { get; set; }

        [DataMember]
        public int BufferHgMissToday { get; set; }

        /// <summary>
        /// The rows of the NodeSettings table for the node, by setting name.
        /// </summary>
        [DataMember]
        public Dictionary<string, string> NodeSettings { get; set; }

        /// <summary>
        /// Each Volume carries its own NodeID; nothing in this class checks that it matches ID.
        /// </summary>
        [DataMember]
        public Volumes Volumes { get; set; }

        /// <summary>
        /// DataContractSerializer does not run constructors, so a deserialized Node whose data
        /// lacks NodeSettings or Volumes keeps them null despite this initialization.
        /// </summary>
        public Node()
        {
            NodeSettings = new Dictionary<string, string>();
            Volumes = new Volumes();
        }
    }
}
