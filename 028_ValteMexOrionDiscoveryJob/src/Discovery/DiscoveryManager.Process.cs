/*
 * Builds the discovery process for one job from its context and the chosen plugins. Plugins
 * implementing IModifyConfiguration first adjust the configuration manager that the process later
 * receives. Detection, inventory and post-processing definitions are then collected from every
 * plugin. They go, with credentials, flags, a result manager, the hop count and the two thread
 * limits, into a new DiscoveryProcess.
 */
using System.Collections.Generic;
using System.Linq;
using ValteMex.Discovery.Detection;
using ValteMex.Orion.Core.Models.Discovery;
using ValteMex.Orion.Discovery.Contract;
using ValteMex.Orion.Discovery.Contract.DiscoveryPlugin;
using ValteMex.Orion.Discovery.Contract.Interfaces;
using ValteMex.Orion.Discovery.Framework;
using ValteMex.Orion.Discovery.Framework.Interfaces;

namespace ValteMex.Orion.Discovery.Job.Discovery
{
    public partial class DiscoveryManager
    {
        /// <summary>
        /// The ping, SNMP and WMI detections run first, then the plugins' own detections; the
        /// plugins' inventory steps and post processing tasks follow in plugin order.
        /// </summary>
        public IDiscoveryProcess GetDiscoveryProcess(DiscoveryJobContext context, IList<IDiscoveryPlugin> discoveryPlugins)
        {
            IConfigurationManager configurationManager = GetDiscoveryConfiguration(context);
            // Configuration happens before any definitions are gathered and before the manager is
            // handed to the process, so every plugin's changes are in place when the process
            // starts.
            foreach (var plugin in discoveryPlugins.OfType<IModifyConfiguration>())
            {
                plugin.Configure(configurationManager);
            }

            var detections = new List<Activity> { new IcmpDetection(), new SnmpDetection(), new WmiDetection() };
            // Each plugin's GetDetectionDefinitions is called once here, and its activities are
            // appended after the three built-in detections.
            detections.AddRange(discoveryPlugins.SelectMany(plugin => plugin.GetDetectionDefinitions()));

            // Only DisableICMP is taken from the context; every other flag keeps its default.
            var flags = new DiscoveryProcessFlags { DisableICMP = context.DisableICMP };

            return new DiscoveryProcess(
                configurationManager,
                GetDiscoveryCredentialManager(context),
                flags,
                detections,
                discoveryPlugins.SelectMany(plugin => plugin.GetInventoryDefinitions()).ToList(),
                discoveryPlugins.SelectMany(plugin => plugin.GetPostProcessingTaskDefinition()).ToList(),
                GetResultManager(discoveryPlugins),
                context.HopCount,
                context.MaxThreadsInDetectionPhase,
                context.MaxThreadsInInventoryPhase);
        }
    }
}
