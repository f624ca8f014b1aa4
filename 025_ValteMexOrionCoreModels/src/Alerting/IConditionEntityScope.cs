/*
 * For an alert condition and object type, gives the scope as a query or an entity list, and
 * summary text for the alert or the scope.
 */
using System.Collections.Generic;

namespace ValteMex.Orion.Core.Models.Alerting
{
	public interface IConditionEntityScope
	{
		QueryResult GetScopeQuery(AlertCondition condition, string objectType);
		IEnumerable<EntityInstance> GetScope(AlertCondition condition, string objectType);
		string GetSummaryDescriptionForAlert(AlertCondition condition, string objectType);
		string GetSummaryDescriptionForScope(AlertCondition condition, string objectType);
	}
}
