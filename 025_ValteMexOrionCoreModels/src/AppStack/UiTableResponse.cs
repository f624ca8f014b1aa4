/*
 * A data contract for a UI table result in which every member is written even at its default
 * value, so RowStart 0 and a null RowCount or Rows still appear. Rows travel as a DataTable.
 */
using System.Data;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.AppStack
{
    [DataContract(Name = "UiTableResponse", Namespace = "http://schemas.valtemex.com/2014/Orion/Appstack")]
    public class UiTableResponse
    {
        [DataMember(Name = "Categories", IsRequired = false, EmitDefaultValue = true, Order = 1)]
        public string[] Categories { get; set; }

        [DataMember(Name = "RowStart", IsRequired = false, EmitDefaultValue = true, Order = 2)]
        public int RowStart { get; set; }

        [DataMember(Name = "RowCount", IsRequired = false, EmitDefaultValue = true, Order = 3)]
        public int? RowCount { get; set; }

        [DataMember(Name = "Rows", IsRequired = false, EmitDefaultValue = true, Order = 4)]
        public DataTable Rows { get; set; }
    }
}
