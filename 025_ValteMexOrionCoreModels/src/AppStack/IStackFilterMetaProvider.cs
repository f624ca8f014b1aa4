/*
 * Supplies display metadata for stack filter properties: by field reference, by fully qualified
 * predefined reference, for forced properties, or filled into a whole property set.
 */
using System.Collections.Generic;
using ValteMex.Orion.Core.Models.Filtering;

namespace ValteMex.Orion.Core.Models.AppStack
{
	public interface IStackFilterMetaProvider
	{
		FilterPropertyItem GetPropertyDisplayDetails(string fieldRefId);
		FilterProperties FillPropertyDetails(IEnumerable<FilterPropertyItem> properties);
		IEnumerable<FilterPropertyItem> GetForcedProperties();
		FilterPropertyItem GetPredefinedFilterMeta(string fullyQualifiedFieldRef);
	}
}
