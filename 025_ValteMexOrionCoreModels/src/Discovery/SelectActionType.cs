/*
 * Whether a selection action selects or unselects items.
 */
namespace ValteMex.Orion.Core.Models.Discovery
{
	public enum SelectActionType
	{
		Select,
		Unselect
	}
}
