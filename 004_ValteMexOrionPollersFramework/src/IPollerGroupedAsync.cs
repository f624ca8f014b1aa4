/*
 * Adds a DoPoll overload that returns a Task of a result list for many poller settings, alongside
 * the synchronous single-settings DoPoll from IPoller.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ValteMex.Orion.Core.SharedCredentials;

namespace ValteMex.Orion.Pollers.Framework
{
	public interface IPollerGroupedAsync : IPoller
	{
		Task<IList<PollerResultBase>> DoPoll(GlobalSettingsBase globalSettings, SettingsBase nodeSettings, IEnumerable<PollerSettingsBase> pollerSettings, Credential credentials);
	}
}
