/*
 * Cloneable, serializable filter values: FilterPropertyValues is a list of FilterPropertyValueItem
 * whose elements serialize under the item name "Value". Each item holds a raw value, its localized
 * text, an optional count, an in-use flag and metadata. Cloning the list clones every item, and
 * each item clones its metadata in turn, so changes to a copy do not reach the original objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using ValteMex.Logging;

namespace ValteMex.Orion.Core.Models.Filtering
{
    [CollectionDataContract(Name = "FilterValues", Namespace = "http://schemas.valtemex.com/2008/Orion", IsReference = false, ItemName = "Value")]
    public class FilterPropertyValues : List<FilterPropertyValueItem>, ICloneable
    {
        public FilterPropertyValues()
        {}
        public FilterPropertyValues(IEnumerable<FilterPropertyValueItem> v)
            : base(v)
        {}

        public object Clone()
        {
            // Builds a new list from clones of each item rather than copying references; the
            // as-cast is needed because Clone returns object.
            return new FilterPropertyValues(this.Select(x => x.Clone() as FilterPropertyValueItem));
        }
    }

    [DataContract(Name = "FilterPropertyValueItem", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public class FilterPropertyValueItem : ICloneable
    {
        [DataMember(EmitDefaultValue = true, IsRequired = true, Name = "Value", Order = 1)]
        public string Value { get; set; }

        [DataMember(EmitDefaultValue = true, IsRequired = true, Name = "LValue", Order = 2)]
        public string LocalizedValue { get; set; }

        /// <summary>
        /// EmitDefaultValue false omits Count from the output when it is null, and IsInUse below
        /// when it is false.
        /// </summary>
        [DataMember(EmitDefaultValue = false, IsRequired = false, Name = "Count", Order = 3)]
        public int? Count { get; set; }

        [DataMember(EmitDefaultValue = false, IsRequired = false, Name = "IsInUse", Order = 4)]
        public bool IsInUse { get; set; }

        /// <summary>
        /// Shares Order 4 with IsInUse. For equal Order the data contract serializer sorts members
        /// by name, so IsInUse is written before MetaData.
        /// </summary>
        [DataMember(EmitDefaultValue = false, IsRequired = false, Name = "MetaData", Order = 4)]
        public FilterMeta MetaData { get; set; }

        public object Clone()
        {
            // A null MetaData stays null in the copy; otherwise the copy gets the result of
            // FilterMeta's own Clone.
            return new FilterPropertyValueItem()
            {
                Value = Value,

                LocalizedValue = LocalizedValue,

                Count = Count,

                IsInUse = IsInUse,

                MetaData = MetaData == null ? null : MetaData.Clone() as FilterMeta
            };
        }
    }
}
