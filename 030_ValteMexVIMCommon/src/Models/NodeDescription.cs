using System;
using System.Runtime.Serialization;

namespace ValteMex.VIM.Common.Models
{
    /// <summary>
    /// A node that a job is run for: its ID and the address the job connects to.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = Constants.DataContractNamespace)]
    public class NodeDescription
    {
        [DataMember]
        public int NodeID { get; set; }

        [DataMember]
        public string IPAddress { get; set; }
    }
}
