/*
 * Richer data contract for a graph node. To the fields of NodeInfo it adds a second key, display
 * text, a details link, numeric status and severity, and a status hint. Every member except
 * IsFocalObject is required, so deserializing input that lacks any of them fails.
 */
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.AppStack
{
    [DataContract(Name = "NodeInfoEx", Namespace = "http://schemas.valtemex.com/2008/Orion", IsReference = false)]
    public class NodeInfoEx
    {
        [DataMember(Name = "Id", IsRequired = true, Order = 1)]
        public int Id { get; set; }

        [DataMember(Name = "Key2", IsRequired = true, Order = 2)]
        public string Key2 { get; set; }

        [DataMember(Name = "Uri", IsRequired = true, Order = 3)]
        public string Uri { get; set; }

        [DataMember(Name = "EntityType", IsRequired = true, Order = 4)]
        public string EntityType { get; set; }

        /// <summary>
        /// Written only when true, and a missing element reads back as false, so false and absent
        /// mean the same.
        /// </summary>
        [DataMember(Name = "IsFocalObject", IsRequired = false, EmitDefaultValue = false, Order = 5)]
        public bool IsFocalObject { get; set; }

        [DataMember(Name = "DisplayName", IsRequired = true, Order = 6)]
        public string DisplayName { get; set; }

        [DataMember(Name = "DetailsUrl", IsRequired = true, Order = 7)]
        public string DetailsUrl { get; set; }

        [DataMember(Name = "Status", IsRequired = true, Order = 8)]
        public int Status { get; set; }

        [DataMember(Name = "Severity", IsRequired = true, Order = 9)]
        public int Severity { get; set; }

        [DataMember(Name = "StatusHint", IsRequired = true, Order = 10)]
        public string StatusHint { get; set; }

    }
}
