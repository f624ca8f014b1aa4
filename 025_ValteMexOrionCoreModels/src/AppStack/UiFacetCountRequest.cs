/*
 * Data contracts for a facet count call. The request names a facet with optional categories and an
 * optional filter. The response returns one item per category with its id, order, display name and
 * counts.
 */
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Models.Filtering;

namespace ValteMex.Orion.Core.Models.AppStack
{
    [DataContract(Name = "UiFacetCountRequest", Namespace = "http://schemas.valtemex.com/2014/Orion/Appstack", IsReference = false)]
    public class UiFacetCountRequest
    {
        /// <summary>
        /// Omitted from the output when null.
        /// </summary>
        [DataMember(Name = "Categories", IsRequired = false, EmitDefaultValue = false, Order = 1)]
        public string[] Categories { get; set; }

        [DataMember(Name = "FacetRefId", IsRequired = true, Order = 2)]
        public string FacetRefId { get; set; }

        /// <summary>
        /// Emitted even when null, as a nil element.
        /// </summary>
        [DataMember(Name = "Filter", IsRequired = false, EmitDefaultValue = true, Order = 3)]
        public FilterProperties Filter { get; set; }
    }

    [DataContract(Name = "UiFacetCountRequest", Namespace = "http://schemas.valtemex.com/2014/Orion/Appstack", IsReference = false)]
    public class UiFacetCountResponse
    {
        [DataMember]
        public UiFacetCountResponseItem[] FacetCounts { get; set; }
    }

    [DataContract(Name = "UiFacetCountResponseItem", Namespace = "http://schemas.valtemex.com/2014/Orion/Appstack", IsReference = false)]
    public class UiFacetCountResponseItem
    {
        /// <summary>
        /// Members without an explicit Order are written in alphabetical order by the data contract
        /// serializer.
        /// </summary>
        [DataMember]
        public string CategoryId { get; set; }

        [DataMember]
        public int Order { get; set; }

        [DataMember]
        public string CategoryDisplayName { get; set; }

        [DataMember]
        public FilterPropertyItem Counts { get; set; }
    }
}
