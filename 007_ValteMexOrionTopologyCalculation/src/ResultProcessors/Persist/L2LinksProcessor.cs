using System;
using System.Collections.Generic;
using System.Linq;
using ValteMex.Orion.Topology.Calculation.Models;
using ValteMex.Orion.Topology.Common.ResultProcessors;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Common.Interfaces;

namespace ValteMex.Orion.Topology.Calculation.ResultProcessors.Persist
{
    /// <summary>
    /// Turns the layer 2 links into connections mapped onto the nodes' interfaces and stores them.
    /// The services give the provider config (List of ProviderConfig), the interfaces (IList of
    /// INodeTopologyInterface), and optionally the results collection and the storage.
    /// </summary>
    public class L2LinksProcessor : CalculationResultProcessorBase
    {
        public override string ProcessorName => KnownCalculationResultProcessors.L2LinksProcessor;

        public override void Process(Result calculationResult)
        {
            if (!isInitialized)
            {
                throw new InvalidOperationException("Processor is not initialized.");
            }

            var config = (List<ProviderConfig>)sharedServices.GetService(typeof(List<ProviderConfig>));
            var interfaces = (IList<INodeTopologyInterface>)sharedServices.GetService(typeof(IList<INodeTopologyInterface>));

            var calculator = new L2ConnectionsCalculator(config);
            var connections = calculator.GetTopologyConnections(calculator.FilterLinks(calculationResult.Nodes), calculationResult, interfaces, config);

            ((NodesProcessorPropertiesCollection)sharedServices.GetService(typeof(NodesProcessorPropertiesCollection)))?.Add(ProcessorName, connections);
            ((TopologyResultStorage)sharedServices.GetService(typeof(TopologyResultStorage)))?.ReplaceConnections("L2", connections);
        }
    }
}
