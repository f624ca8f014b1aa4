/*
 * Whether a UI query item forces all, queries, or forces none.
 */
namespace ValteMex.Orion.Core.Models.AppStack
{
	public enum UiQueryItemMode
	{
		ForceAll,
		Query,
		ForceNone
	}
}
