/*
 * Creates the network segment link provider from the collected IP address ranges and subnets.
 */
using System.Collections.Generic;
using System.Linq;
using ValteMex.Orion.Core.Models.Discovery;
using ValteMex.Orion.Topology.Calculation.LinkMappers;
using ValteMex.Orion.Topology.Common;
using ValteMex.Orion.Topology.Framework.Actions.LinkProviders;
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Calculation.LinkProviders.Generators
{
	internal class NetworkSegmentProviderGenerator: ILinkProvidersGenerator
	{
		/// <summary>
		/// The ID delegate is evaluated on each call rather than once here, and returns one more
		/// than the highest node ID the factory holds at that moment.
		/// </summary>
		public ILinkProvider Generate(ICollectionsStore collections, INodeFactory factory, List<ILinkMapper> mappers) =>
			NetworkSegmentProvider.CreateBySubnetsAndRanges(
				KnownTopologyLinkProviders.NetworkSegmentProvider,
				() => factory.AllNodes().Max(n => n.Id.Value) + 1,
				factory,
				collections.GetCalculationData<IpAddressRange>(),
				collections.GetCalculationData<Subnet>()
			);

		public string Description => KnownTopologyLinkProviders.NetworkSegmentProvider;
	}
}
