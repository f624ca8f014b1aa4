/*
 * Lists condition types and finds one by ID, either directly or through a TryGet pattern.
 */
using System.Collections.Generic;

namespace ValteMex.Orion.Core.Models.Alerting
{
	public interface IConditionTypeProvider
	{
		IEnumerable<IConditionType> Items { get; }
		IConditionType Get(string conditionTypeID);
		bool TryGet(string conditionTypeID, out IConditionType conditionType);
	}
}
