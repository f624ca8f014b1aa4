/*
 * Payload holding a node list and the reliances between nodes. Nodes is left out of the output
 * when null, while Reliances is always written, as a nil element when null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.AppStack
{
    [DataContract(Name = "RelianceData", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public class RelianceData
    {
        [DataMember(Name = "Nodes", IsRequired = false, Order = 1, EmitDefaultValue = false)]
        public List<NodeInfo> Nodes { get; set; }

        [DataMember(Name = "Reliances", IsRequired = false, Order = 2, EmitDefaultValue = true)]
        public List<RelianceInfo> Reliances { get; set; }

    }
}
