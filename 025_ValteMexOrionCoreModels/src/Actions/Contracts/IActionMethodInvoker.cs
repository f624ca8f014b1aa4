/*
 * Calls a named action method with string arguments, returning a string.
 */
namespace ValteMex.Orion.Core.Models.Actions.Contracts
{
	public interface IActionMethodInvoker : IAction
	{
		string InvokeMethod(string methodName, string args);
	}
}
