/*
 * Turns filter properties and UI query items into stack queries: applies filters, optionally only
 * hard filters, and returns facet-count or select query text, taking a parameters dictionary and a
 * union-all flag.
 */
using System.Collections.Generic;
using ValteMex.Orion.Core.Models.Filtering;

namespace ValteMex.Orion.Core.Models.AppStack
{
	public interface IStackQueryComposer
	{
		void ApplyFilter(IEnumerable<FilterPropertyItem> properties, IEnumerable<UiQueryItem> queries,
			bool applyOnlyHardFilters);

		string GetFacetCountQuery(FilterPropertyItem prop, IEnumerable<UiQueryItem> queries,
			Dictionary<string, object> parameters);

		string GetSelectQuery(IEnumerable<UiQueryColumn> properties, IEnumerable<UiQueryItem> queries,
			Dictionary<string, object> parameters, bool unionAll);
	}
}
