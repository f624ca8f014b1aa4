/*
 * Runs a list of config updates, which starts as one XML merge update. The constructor fills one
 * service container with a map of two config file paths, the resource manager and the given
 * version, and ExecuteUpdates hands that same container to each update in list order.
 */
using ValteMex.NTM.Common.UpdateScheme;
using System;
using System.Collections.Generic;
using ValteMex.Orion.Topology.Common.CodeStructures;
using CustomActions.ConfigUpdates;

namespace CustomActions.ConfigUpdates
{
    internal sealed class MachineConfigPackage : IUpdatePackage
    {
        private readonly GenericServiceContainer services;

        public List<IUpdate> Updates { get; set; }

        public MachineConfigPackage(Version version)
        {
            services = new GenericServiceContainer();
            services.AddService<Dictionary<string, string>>(new Dictionary<string, string>()
            {
                { "Calculation", ValteMex.NTM.Common.ConfigsLocationHolder.CalculationConfigPath },
                { "Roles", ValteMex.NTM.Common.ConfigsLocationHolder.RoleConfigFilePath }
            });
            services.AddService<System.Resources.ResourceManager>(Resources.ResourceManager);
            services.AddService<Version>(version);

            // Updates has a public setter, so callers may replace this list before ExecuteUpdates
            // runs.
            Updates = new List<IUpdate>() { new XmlMergeUpdate() };
        }

        public void ExecuteUpdates()
        {
            foreach (var update in Updates)
            {
                // Each update is initialized immediately before its own Execute call, not all up
                // front.
                update.Initialize(services);
                update.Execute();
            }
        }
    }
}
