/*
 * Data contract for a query column with a required name and an optional reference id, Swql text,
 * default clause and Cooked flag. The optional members are left out when null or false.
 */
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.AppStack
{
    [DataContract(Name = "UiQueryColumn", Namespace = "http://schemas.valtemex.com/2014/Orion/Appstack", IsReference = false)]
    public class UiQueryColumn
    {
        [DataMember(Name = "Name", IsRequired = true, Order = 1)]
        public string Name { get; set; }

        [DataMember(Name = "RefId", IsRequired = false, Order = 2, EmitDefaultValue = false)]
        public string RefId { get; set; }

        [DataMember(Name = "Swql", IsRequired = false, Order = 3, EmitDefaultValue = false)]
        public string Swql { get; set; }

        [DataMember(Name = "DefaultClause", IsRequired = false, Order = 4, EmitDefaultValue = false)]
        public string DefaultClause { get; set; }

        [DataMember(Name = "Cooked", IsRequired = false, Order = 5, EmitDefaultValue = false)]
        public bool Cooked { get; set; }

        /// <summary>
        /// Computed and not serialized: true only when Swql has a non-whitespace character, so
        /// null, empty or blank text counts as no Swql.
        /// </summary>
        public bool IsSwql
        {
            get { return !string.IsNullOrWhiteSpace(Swql); }
        }
    }
}
