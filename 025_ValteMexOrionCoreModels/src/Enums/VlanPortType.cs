namespace ValteMex.Orion.Core.Models.Enums
{
	/// <summary>
	/// Values are explicit, so reordering the members does not change their numbers.
	/// </summary>
	public enum VlanPortType
	{
		Unknown = 0,
		Access = 1,
		Trunk = 2
	}
}
