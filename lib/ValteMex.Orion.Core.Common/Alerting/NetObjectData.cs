using System;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Common.Alerting
{
    /// <summary>
    /// The net object an alert fired on, as the legacy macro parser needs it.
    /// </summary>
    [DataContract(Name = "NetObjectData", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    [Serializable]
    public class NetObjectData
    {
        [DataMember]
        public string ObjectType { get; set; }

        [DataMember]
        public string ObjectName { get; set; }

        [DataMember]
        public string ActiveObject { get; set; }

        [DataMember]
        public string ActiveObjectPrefix { get; set; }

        [DataMember]
        public int NodeID { get; set; }

        [DataMember]
        public string NodeName { get; set; }
    }
}
