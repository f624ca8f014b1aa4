/*
 * Adds a Task-returning poll to IPoller, so implementers supply both the synchronous and the
 * asynchronous form.
 */
using System.Threading.Tasks;
using ValteMex.Orion.Core.SharedCredentials;

namespace ValteMex.Orion.Pollers.Framework
{
	public interface IPollerAsync : IPoller
	{
		Task<PollerResultBase> DoPollAsync(GlobalSettingsBase globalSettings, SettingsBase nodeSettings, PollerSettingsBase pollerSettings, Credential credentials);
	}
}
