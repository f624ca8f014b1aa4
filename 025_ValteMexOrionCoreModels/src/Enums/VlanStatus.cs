namespace ValteMex.Orion.Core.Models.Enums
{
	/// <summary>
	/// Explicit values run 0 to 5; Active and Operational are other names of Up. Unknown stays 0,
	/// so an unset status reads as Unknown.
	/// </summary>
	public enum VlanStatus
	{
		Unknown = 0,
		Up = 1,
		Down = 2,
		MtuIssues = 3,
		Suspended = 4,
		Created = 5,
		Active = Up,
		Operational = Up
	}
}
