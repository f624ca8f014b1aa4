/*
 * Declares the job-side factory that turns a DiscoveryJobContext into discovery configuration,
 * credentials and the discovery process. Every method takes the same context, and the process
 * method also takes the plugin list to run.
 */
using System.Collections.Generic;
using ValteMex.Common.Security;
using ValteMex.Orion.Core.Common;
using ValteMex.Orion.Core.Models.Discovery;
using ValteMex.Orion.Discovery.Contract;
using ValteMex.Orion.Discovery.Contract.DiscoveryPlugin;
using ValteMex.Orion.Discovery.Contract.Inventory;
using ValteMex.Orion.Discovery.Contract.Interfaces;
using ValteMex.Orion.Discovery.Contract.Models;
using ValteMex.Orion.Discovery.Framework.Interfaces;


namespace ValteMex.Orion.Discovery.Job.Interfaces
{
	public interface IDiscoveryManager
	{
		IConfigurationManager GetDiscoveryConfiguration(DiscoveryJobContext context);
		ICredentialManager GetDiscoveryCredentialManager(DiscoveryJobContext context);
		IDiscoveryProcess GetDiscoveryProcess(DiscoveryJobContext context, IList<IDiscoveryPlugin> discoveryPlugins);
	}
}
