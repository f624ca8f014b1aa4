/*
 * Receives progress information reported while an action runs.
 */
namespace ValteMex.Orion.Core.Models.Actions.Contracts
{
	public interface IActionProgressService
	{
		void Notify(ActionProgressInfo progressInfo);
	}
}
