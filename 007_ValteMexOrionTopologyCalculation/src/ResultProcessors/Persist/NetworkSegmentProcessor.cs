using System;
using System.Collections.Generic;
using System.Linq;
using ValteMex.Orion.Topology.Calculation.Models;
using ValteMex.Orion.Topology.Common.ResultProcessors;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Calculation.Extensions;
using ValteMex.Orion.Topology.Calculation.Features;
using ValteMex.Orion.Topology.Calculation.Links;
using ValteMex.Orion.Topology.Framework.Features;

namespace ValteMex.Orion.Topology.Calculation.ResultProcessors.Persist
{
    /// <summary>
    /// Stores the network segments of the calculated segment nodes. A segment joined to fewer than
    /// two nodes is stored only when StoreSingleLinkedSegments is set.
    /// </summary>
    public class NetworkSegmentProcessor : CalculationResultProcessorBase
    {
        public override string ProcessorName => KnownCalculationResultProcessors.NetworkSegmentProcessor;

        public override void Process(Result calculationResult)
        {
            if (!isInitialized)
            {
                throw new InvalidOperationException("Processor is not initialized.");
            }

            var config = (List<ProviderConfig>)sharedServices.GetService(typeof(List<ProviderConfig>));
            // When the setting is missing, false is used, so by default single-linked segments are
            // dropped.
            var storeSingleLinked = config.GetSettingValueOrDefault(KnownDataProviderConfigs.StoreSingleLinkedSegments, false);

            // A segment node needs both the NetworkSegment and NodeID features. More than one
            // membership link counts as joined to two or more nodes, so a segment with exactly one
            // link is stored only when storeSingleLinked is true. The key is the segment node's
            // own NodeID value.
            var segments = calculationResult.Nodes
                .Where(node => node.HasFeature(NtmKnownTopologyFeatures.NetworkSegment) && node.HasFeature(FeatureId.NodeID))
                .Where(node => storeSingleLinked || node.GetLinksOfType<NetworkSegmentMembershipLink>().Count() > 1)
                .Select(node => new KeyValuePair<int, NetworkSegment>(node.GetFeature<NodeID>(FeatureId.NodeID).Value.Value, node.GetFeature<NetworkSegment>(NtmKnownTopologyFeatures.NetworkSegment).Value))
                .ToList();

            ((NodesProcessorPropertiesCollection)sharedServices.GetService(typeof(NodesProcessorPropertiesCollection)))?.Add(ProcessorName, segments);
            ((TopologyResultStorage)sharedServices.GetService(typeof(TopologyResultStorage)))?.ReplaceNetworkSegments(segments);
        }
    }
}
