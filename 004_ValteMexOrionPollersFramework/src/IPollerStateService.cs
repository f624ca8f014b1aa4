/*
 * Opens streams to read or write stored poller state, and clears it.
 */
using System.IO;

namespace ValteMex.Orion.Pollers.Framework
{
	public interface IPollerStateService
	{
		Stream OpenRead();

		Stream OpenWrite();

		void Clear();
	}
}
