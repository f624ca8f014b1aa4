/*
 * States of a discovery job, from in progress to ready for import.
 */
namespace ValteMex.Orion.Core.Models.Enums
{
	public enum DiscoveryStatus
	{
		Unknown,
		InProgress,
		Finished,
		Error,
		NotScheduled,
		Scheduled,
		NotCompleted,
		Canceling,
		ReadyForImport
	}
}
