/*
 * Lists the technology polling methods this provider offers.
 */
using System.Collections.Generic;

namespace ValteMex.Orion.Core.Models.Interfaces
{
	public interface ITechnologyPollingProvider
	{
		IEnumerable<ITechnologyPolling> Items { get; }
	}
}
