/*
 * Keeps a list of FilterPropertyItem entries that data contract serialization writes as a
 * FilterValues collection, with one Value element per item, and supports copying the list item by
 * item.
 */
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.Filtering
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Xml.Serialization;

	/// <summary>
	/// Holds properties of filter context used to create filter predicates
	/// </summary>
	[CollectionDataContract(Name = "FilterValues", Namespace = ValteMex.Orion.Core.Models.DataContractNamespaces.OrionCore, ItemName = "Value", IsReference = false)]
	public class FilterProperties : List<FilterPropertyItem>, ICloneable
	{
		public FilterProperties()
		{
		}

		public FilterProperties(IEnumerable<FilterPropertyItem> v)
			: base(v)
		{
		}

		public object Clone()
		{
			// The List constructor enumerates the Select at once, so each item's Clone runs here
			// and the copy holds new items; a null entry throws NullReferenceException.
			return new FilterProperties(
				this.Select(x => x.Clone() as FilterPropertyItem)
				);
		}
	}
}
