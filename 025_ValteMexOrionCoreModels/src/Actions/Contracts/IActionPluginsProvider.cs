/*
 * Loads action plugins, method invokers and configurations, and looks up an executor by action
 * type ID.
 */
using System.Collections.Generic;

namespace ValteMex.Orion.Core.Models.Actions.Contracts
{
	public interface IActionPluginsProvider
	{
		IEnumerable<ActionPlugin> LoadPlugins();

		IEnumerable<IActionMethodInvoker> LoadInvokers();

		IActionExecutor TryGetExecutor(string actionTypeId);

		IEnumerable<ActionConfiguration> LoadConfigurations();
	}
}
