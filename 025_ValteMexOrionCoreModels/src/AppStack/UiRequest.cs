/*
 * Data contract for a UI request carrying a spotlight flag, a view limitation id, the categories,
 * the selections and the queries to run. Every member is required, so a missing element fails
 * deserialization, though empty arrays are accepted.
 */
using System.Runtime.Serialization;
using System.Security.Policy;

namespace ValteMex.Orion.Core.Models.AppStack
{
    [DataContract(Name = "UiRequest", Namespace = "http://schemas.valtemex.com/2014/Orion/Appstack", IsReference = false)]
    public class UiRequest
    {
        [DataMember(Name = "SpotlightEnabled", IsRequired = true, Order = 1)]
        public bool SpotlightEnabled { get; set; }

        [DataMember(Name = "ViewLimitationId", IsRequired = true, Order = 2)]
        public int ViewLimitationId { get; set; }

        [DataMember(Name = "Categories", IsRequired = true, Order = 3)]
        public UiQueryCategory[] Categories { get; set; }

        [DataMember(Name = "Selections", IsRequired = true, Order = 4)]
        public string[] Selections { get; set; }

        [DataMember(Name = "Queries", IsRequired = true, Order = 5)]
        public UiQueryItem[] Queries { get; set; }
    }
}
