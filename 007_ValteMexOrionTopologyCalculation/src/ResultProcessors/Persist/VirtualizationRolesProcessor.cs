using System;
using System.Collections.Generic;
using System.Linq;
using ValteMex.Orion.Topology.Calculation.Models;
using ValteMex.Orion.Topology.Common.ResultProcessors;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Calculation.Features;
using ValteMex.Orion.Topology.Framework.Features;

namespace ValteMex.Orion.Topology.Calculation.ResultProcessors.Persist
{
    /// <summary>
    /// Stores the virtualization roles found for the monitored nodes, one row per guest address.
    /// </summary>
    public class VirtualizationRolesProcessor : CalculationResultProcessorBase
    {
        public override string ProcessorName => KnownCalculationResultProcessors.VirtualizationRolesProcessor;

        public override void Process(Result calculationResult)
        {
            if (!isInitialized)
            {
                throw new InvalidOperationException("Processor is not initialized.");
            }

            // There is one pair per role, keyed by the host's NodeID value, so a node with three
            // roles gives three pairs with the same key. Nodes that lack either feature are
            // skipped, and storage expands each role into one row per guest address.
            var roles = calculationResult.Nodes
                .Where(node => node.HasFeature(NtmKnownTopologyFeatures.VirtualizationDevice) && node.HasFeature(FeatureId.NodeID))
                .SelectMany(node => node.GetFeature<VirtualizationDevice>(NtmKnownTopologyFeatures.VirtualizationDevice).Value.Roles
                    .Select(role => new KeyValuePair<int, VirtualizationRole>(node.GetFeature<NodeID>(FeatureId.NodeID).Value.Value, role)))
                .ToList();

            ((NodesProcessorPropertiesCollection)sharedServices.GetService(typeof(NodesProcessorPropertiesCollection)))?.Add(ProcessorName, roles);
            ((TopologyResultStorage)sharedServices.GetService(typeof(TopologyResultStorage)))?.ReplaceVirtualizationRoles(roles);
        }
    }
}
