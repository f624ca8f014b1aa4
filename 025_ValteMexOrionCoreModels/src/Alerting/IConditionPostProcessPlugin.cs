/*
 * Rewrites a migrated condition expression for the net objects it lists.
 */
namespace ValteMex.Orion.Core.Models.Alerting
{
	public interface IConditionPostProcessPlugin
	{
		string[] NetObjects { get; }
		Expr PostProcessCondition(Expr migratedCondition);
	}
}
