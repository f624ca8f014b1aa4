using System;
using System.Collections.Generic;
using System.Linq;
using ValteMex.Orion.Topology.Calculation.Models;
using ValteMex.Orion.Topology.Common.ResultProcessors;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Common.Enums;
using ValteMex.Orion.Topology.Calculation.Links;

namespace ValteMex.Orion.Topology.Calculation.ResultProcessors.Persist
{
    /// <summary>
    /// Stores the links between network segments and their member nodes as connections of whole nodes.
    /// </summary>
    public class NetworkSegmentLinksProcessor : CalculationResultProcessorBase
    {
        public override string ProcessorName => KnownCalculationResultProcessors.NetworkSegmentLinksProcessor;

        public override void Process(Result calculationResult)
        {
            if (!isInitialized)
            {
                throw new InvalidOperationException("Processor is not initialized.");
            }

            // With no List<ProviderConfig> service registered, this is null and is passed on to
            // the calculator unchanged.
            var config = (List<ProviderConfig>)sharedServices.GetService(typeof(List<ProviderConfig>));

            var calculator = new NodeLinksConnectionsCalculator<NetworkSegmentMembershipLink>(config, TopologyConnectionType.SegmentMembership);
            // The rows go under the segment membership layer name, and ReplaceConnections deletes
            // only that layer's earlier rows, so the other layers stay.
            var connections = calculator.GetTopologyConnections(calculator.FilterLinks(calculationResult.Nodes), calculationResult);

            ((NodesProcessorPropertiesCollection)sharedServices.GetService(typeof(NodesProcessorPropertiesCollection)))?.Add(ProcessorName, connections);
            ((TopologyResultStorage)sharedServices.GetService(typeof(TopologyResultStorage)))?.ReplaceConnections(calculator.GetLayerTypeName(TopologyConnectionType.SegmentMembership), connections);
        }
    }
}
