/*
 * Receives progress updates expressed as poller result objects.
 */
namespace ValteMex.Orion.Pollers.Framework
{
	public interface IPollerProgressService
	{
		void UpdateProgress(PollerResultBase progress);
	}
}
