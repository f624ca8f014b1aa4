/*
 * Supplies the engine with a VirtualizationLinkProvider, creating it without consulting the
 * collections, node factory or mapper list it is handed.
 */
using System.Collections.Generic;
using ValteMex.Orion.Topology.Calculation.LinkMappers;
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Calculation.LinkProviders.Generators
{
	class VirtualizationLinkProviderGenerator : ILinkProvidersGenerator
	{
		public ILinkProvider Generate(ICollectionsStore collections, INodeFactory factory, List<ILinkMapper> mappers) =>
			new VirtualizationLinkProvider();

		public string Description { get; } = KnownTopologyLinkProviders.VirtualizationLinkProvider;
	}
}
