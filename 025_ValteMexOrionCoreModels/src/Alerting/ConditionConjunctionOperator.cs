/*
 * Ways to join alert conditions, localized through resources; None is last, with value 2.
 */
using ValteMex.Internationalization;
using ValteMex.Orion.Core.Strings;

namespace ValteMex.Orion.Core.Models.Alerting
{
	[LocalizedByResource(typeof(Resources), "ConditionConjunctionOperator")]
	public enum ConditionConjunctionOperator
	{
		And,
		AndThenAfter,
		None
	}
}
