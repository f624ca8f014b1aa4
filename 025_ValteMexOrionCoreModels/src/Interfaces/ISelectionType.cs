/*
 * A named, ordered selection choice whose action selects or unselects items.
 */
using ValteMex.Orion.Core.Models.Discovery;

namespace ValteMex.Orion.Core.Models.Interfaces
{
	public interface ISelectionType
	{
		string DisplayName { get; set; }
		uint Order { get; set; }
		string TypeName { get; }
		SelectActionType ActionType { get; set; }
	}
}
