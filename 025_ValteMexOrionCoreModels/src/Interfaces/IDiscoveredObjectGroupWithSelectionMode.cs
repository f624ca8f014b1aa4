/*
 * Lets a group state its selection mode or disable selection.
 */
using ValteMex.Orion.Core.Models.Enums;

namespace ValteMex.Orion.Core.Models.Interfaces
{
	public interface IDiscoveredObjectGroupWithSelectionMode
	{
		bool SelectionDisabled { get; }
		GroupSelectionMode SelectionMode { get; }
	}
}
