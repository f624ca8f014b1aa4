/*
 * Stores name/value metadata pairs for a filter property and reads them back by name. FilterMeta
 * is a list of FilterMetaItem pairs serialized as Meta elements, and each pair uses the short
 * element names N and V. Both types copy themselves through Clone. MetaValue returns the value of
 * the first pair whose name matches, case-insensitively unless another comparer is passed.
 */
namespace ValteMex.Orion.Core.Models.Filtering
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Runtime.Serialization;
	using System.Xml.Serialization;

    [CollectionDataContract(Name = "FilterMeta",
        Namespace = ValteMex.Orion.Core.Models.DataContractNamespaces.OrionCore,
        ItemName = "Meta",
        IsReference = false)]
    public class FilterMeta : List<FilterMetaItem>, ICloneable
	{
		public FilterMeta()
		{
		}

		public FilterMeta(IEnumerable<FilterMetaItem> v)
			: base(v)
		{
		}

		public object Clone()
		{
			return new FilterMeta(
				this.Select(x => x.Clone() as FilterMetaItem)
				);
		}
	}

    [DataContract(Name = "FilterMetaItem", Namespace = ValteMex.Orion.Core.Models.DataContractNamespaces.OrionCore)]
    public class FilterMetaItem : ICloneable
    {
        [DataMember(Name = "N", EmitDefaultValue = true, IsRequired = true, Order = 1)]
        public string Name { get; set; }

        [DataMember(Name = "V", EmitDefaultValue = true, IsRequired = true, Order = 2)]
        public string Value { get; set; }

        public object Clone()
        {
            return new FilterMetaItem
                {
                    Name = this.Name,
                    Value = this.Value
                };
        }
	}

	public static class FilterExtensions
	{
		public static string MetaValue(this FilterMeta meta, string metaName)
		{
			return MetaValue(meta, metaName, null);
		}

		/// <summary>
		/// Returns null for a null meta, for no match, or when the matching pair's Value is null.
		/// Among duplicates the first wins: for pairs (Color, red) and (color, blue), a lookup of
		/// COLOR yields red under the default comparer.
		/// </summary>
		public static string MetaValue(this FilterMeta meta, string metaName, StringComparer comparer)
		{
			if (meta == null)
				return null;

			comparer = comparer ?? StringComparer.OrdinalIgnoreCase;
			var value = meta.FirstOrDefault(x => comparer.Equals(x.Name, metaName));
			if (value != null)
				return value.Value;

			return null;
		}
	}
}
