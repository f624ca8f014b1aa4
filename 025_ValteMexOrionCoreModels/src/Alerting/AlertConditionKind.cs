/*
 * Tells trigger conditions apart from reset conditions in an alert.
 */
namespace ValteMex.Orion.Core.Models.Alerting
{
	public enum AlertConditionKind
	{
		Trigger,
		Reset
	}
}
