/*
 * Data contract for one graph node: Id, Uri and EntityType are required on the wire in that order.
 * Relation is ignored by the serializer, so it is null after deserialization.
 */
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.AppStack
{
    [DataContract(Name = "NodeInfo", Namespace = "http://schemas.valtemex.com/2008/Orion", IsReference = false)]
    public class NodeInfo
    {
        [DataMember(Name = "Id", IsRequired = true, Order = 1)]
        public int Id { get; set; }

        [DataMember(Name = "Uri", IsRequired = true, Order = 2)]
        public string Uri { get; set; }

        [DataMember(Name = "EntityType", IsRequired = true, Order = 3)]
        public string EntityType { get; set; }

        [IgnoreDataMember]
        public RelianceInfo Relation { get; set; }
    }
}
