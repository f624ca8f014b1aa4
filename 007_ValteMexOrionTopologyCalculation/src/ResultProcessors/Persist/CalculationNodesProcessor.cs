/*
 * For each result node that has a NodeID feature, records its monitored node id, its calculation
 * node id and its first Sysname as text, or null when it has none. The list is added to the shared
 * properties collection under this processor's name and replaces the stored calculation nodes.
 * Either service is skipped when sharedServices does not supply it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValteMex.Orion.Topology.Calculation.Models;
using ValteMex.Orion.Topology.Common.ResultProcessors;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Features;

namespace ValteMex.Orion.Topology.Calculation.ResultProcessors.Persist
{
    /// <summary>
    /// Stores which calculated node stands for which monitored node, with the system name the
    /// calculation found for it.
    /// </summary>
    public class CalculationNodesProcessor : CalculationResultProcessorBase
    {
        public override string ProcessorName => KnownCalculationResultProcessors.CalculationNodesProcessor;

        public override void Process(Result calculationResult)
        {
            // Initialization must run before Process, because it supplies sharedServices.
            if (!isInitialized)
            {
                throw new InvalidOperationException("Processor is not initialized.");
            }

            var nodes = calculationResult.Nodes
                .Where(node => node.HasFeature(FeatureId.NodeID))
                .Select(node => Tuple.Create(node.GetFeature<NodeID>(FeatureId.NodeID).Value.Value, node.Id.Value, node.GetFeature<Sysname>(FeatureId.Sysname).Select(it => it.ToString()).FirstOrDefault()))
                .ToList();

            ((NodesProcessorPropertiesCollection)sharedServices.GetService(typeof(NodesProcessorPropertiesCollection)))?.Add(ProcessorName, nodes);
            ((TopologyResultStorage)sharedServices.GetService(typeof(TopologyResultStorage)))?.ReplaceCalculationNodes(nodes);
        }
    }
}
