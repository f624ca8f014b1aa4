/*
 * Describes a UI table request as a data contract with fixed names and order. Columns is required,
 * and the optional categories, SWQL clause and paging values are left out when null.
 */
using System.Runtime.Serialization;

using ValteMex.Orion.Core.Models.Filtering;

namespace ValteMex.Orion.Core.Models.AppStack
{
    [DataContract(Name = "UiTableRequest", Namespace = "http://schemas.valtemex.com/2014/Orion/Appstack")]
    public class UiTableRequest
    {
        [DataMember(Name = "Categories", IsRequired = false, EmitDefaultValue = false, Order = 1)]
        public string[] Categories { get; set; }

        [DataMember(Name = "Columns", IsRequired = true, Order = 2)]
        public UiQueryColumn[] Columns { get; set; }
        
        [DataMember(Name = "PostSelectClauseSwql", IsRequired = false, EmitDefaultValue = false, Order = 3)]
        public string PostSelectClauseSwql { get; set; }

        /// <summary>
        /// Nullable, so EmitDefaultValue false drops only null; an explicit 0 is still written.
        /// </summary>
        [DataMember(Name = "RowStart", IsRequired = false, EmitDefaultValue = false, Order = 4)]
        public int? RowStart { get; set; }

        [DataMember(Name = "RowLimit", IsRequired = false, EmitDefaultValue = false, Order = 5)]
        public int? RowLimit { get; set; }

        /// <summary>
        /// Unlike the other optional members, Filter is written even when it is null.
        /// </summary>
        [DataMember(Name = "Filter", IsRequired = false, EmitDefaultValue = true, Order = 6)]
        public FilterProperties Filter { get; set; }
    }
}
