using System;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Common.Models
{
    /// <summary>
    /// A monitored interface (a row of the Interfaces table) with its unmanage window.
    /// </summary>
    [DataContract(Name = "Interface", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    [Serializable]
    public class Interface
    {
        [DataMember]
        public int InterfaceID { get; set; }

        [DataMember]
        public int NodeID { get; set; }

        [DataMember]
        public string Caption { get; set; }

        [DataMember]
        public DateTime UnManageFrom { get; set; }

        [DataMember]
        public DateTime UnManageUntil { get; set; }
    }
}
