namespace ValteMex.Orion.Core.Models.Interfaces
{
	// Allows override the standard icon for all Discovery objects
	public interface IDiscoveredObjectWithIcon
	{
		/// <summary>
		/// A standalone interface, so an object can opt in without implementing IDiscoveredObject.
		/// </summary>
		string Icon { get; }
	}
}
