/*
 * A data contract for one UI query filter entry. CorrelationId is required and written even when
 * null, while Join and Query are left out of the output when null.
 */
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.AppStack
{
    [DataContract(Name = "UiQueryFilterItem", Namespace = "http://schemas.valtemex.com/2014/Orion/Appstack")]
    public class UiQueryFilterItem
    {
        [DataMember(Name = "CorrelationId", IsRequired = true, EmitDefaultValue = true, Order = 1)]
        public string CorrelationId { get; set; }

        [DataMember(Name = "Join", IsRequired = false, EmitDefaultValue = false, Order = 2)]
        public string Join { get; set; }

        [DataMember(Name = "Query", IsRequired = false, EmitDefaultValue = false, Order = 3)]
        public string Query { get; set; }
    }
}
