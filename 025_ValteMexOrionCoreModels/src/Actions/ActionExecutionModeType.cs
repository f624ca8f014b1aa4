/*
 * Lists the modes an action runs in: trigger, reset or test.
 */
namespace ValteMex.Orion.Core.Models.Actions
{
	public enum ActionExecutionModeType
	{
		Trigger,
		Reset,
		Test
	}
}
