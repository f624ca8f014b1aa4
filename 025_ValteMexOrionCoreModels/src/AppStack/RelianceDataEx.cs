/*
 * Counterpart of RelianceData that carries NodeInfoEx nodes and a leading Comment. Null Nodes are
 * omitted, while null Reliances are still written.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.AppStack
{
    [DataContract(Name = "RelianceDataEx", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public class RelianceDataEx
    {
        /// <summary>
        /// Required, and emitted even when null, so a null comment still goes out as a nil element.
        /// </summary>
        [DataMember(Name = "Comment", IsRequired = true, Order = 1, EmitDefaultValue = true)]
        public string Comment { get; set; }

        [DataMember(Name = "Nodes", IsRequired = false, Order = 2, EmitDefaultValue = false)]
        public List<NodeInfoEx> Nodes { get; set; }

        [DataMember(Name = "Reliances", IsRequired = false, Order = 3, EmitDefaultValue = true)]
        public List<RelianceInfo> Reliances { get; set; }

    }
}
