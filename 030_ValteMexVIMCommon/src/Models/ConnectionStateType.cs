/*
 * Connection and power states. Unknown is 0, and each later member counts up implicitly from it.
 */
namespace ValteMex.VIM.Common.Models
{
	public enum ConnectionStateType
	{
		Unknown = 0,

		/// <summary>
		/// Available
		/// </summary>
		Connected,

		Disconnected,
		NotResponding,
		PoweredOn,
		PoweredOff,
		Standby
	}
}
