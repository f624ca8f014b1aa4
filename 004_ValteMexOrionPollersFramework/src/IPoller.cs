/*
 * Synchronous poller contract: poll using settings and credentials, request cancellation, and
 * expose a description.
 */
using ValteMex.Orion.Core.SharedCredentials;

namespace ValteMex.Orion.Pollers.Framework
{
	public interface IPoller
	{
		PollerResultBase DoPoll(GlobalSettingsBase globalSettings, SettingsBase nodeSettings, PollerSettingsBase pollerSettings, Credential credentials);

		void Cancel();

		PollerDescription Description { get; }
	}
}
