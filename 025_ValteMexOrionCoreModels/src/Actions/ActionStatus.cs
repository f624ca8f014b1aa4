/*
 * Lists action outcomes; Unknown is zero, so an unset status reads Unknown.
 */
namespace ValteMex.Orion.Core.Models.Actions
{
	public enum ActionStatus
	{
		Unknown,
		Success,
		Failed,
		Canceled
	}
}
