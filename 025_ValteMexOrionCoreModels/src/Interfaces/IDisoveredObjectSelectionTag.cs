/*
 * Gives a discovered object a selection tag string.
 */
namespace ValteMex.Orion.Core.Models.Interfaces
{
	public interface IDisoveredObjectSelectionTag
	{
		string SelectionTag { get; }
	}
}
