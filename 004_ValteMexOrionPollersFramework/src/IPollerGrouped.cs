/*
 * Adds a DoPoll overload that takes many poller settings in one call and returns a list of
 * results, alongside the inherited single DoPoll.
 */
using System.Collections.Generic;
using ValteMex.Orion.Core.SharedCredentials;

namespace ValteMex.Orion.Pollers.Framework
{
	public interface IPollerGrouped : IPoller
	{
		IList<PollerResultBase> DoPoll(GlobalSettingsBase globalSettings, SettingsBase nodeSettings, IEnumerable<PollerSettingsBase> pollerSettings, Credential credentials);
	}
}
