/*
 * Seeds the initial node provider with one node id for each NodeTopology record in the calculation
 * data; mappers are not used.
 */
using System.Collections.Generic;
using System.Linq;
using ValteMex.Orion.Topology.Common.Models;
using ValteMex.Orion.Topology.Framework.Actions.LinkProviders;
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Calculation.LinkProviders.Generators
{
    internal class InitProviderGenerator : ILinkProvidersGenerator
    {
        public ILinkProvider Generate(ICollectionsStore collections, INodeFactory factory, List<ILinkMapper> mappers)
        {
            var helper = new CalculationHelper();
            // Non-positive NodeID values are replaced by -1 before the helper builds the id, so
            // records with 0 and -5 both produce the id for -1.
            return InitLinkProvider.CreateByNodeID("Node generator by NodeID", factory, collections.GetCalculationData<NodeTopology>().Select(it => helper.CreateNodeId(it.NodeID > 0 ? it.NodeID : -1)));
        }

        public string Description
        {
            get { return KnownTopologyLinkProviders.InitProvider; }
        }
    }
}
