/*
 * Writes one action result message to a log and returns a bool.
 */
namespace ValteMex.Orion.Core.Models.Actions.Contracts
{
	public interface IActionResultsLogger
	{
		bool WriteEntry(string resultMesssageToLog);
	}
}
