/*
 * Builds the physical-address-map feature provider from collected interface data, keyed by IP
 * address. Each interface entry is flattened into its record's IP, the entry's interface index and
 * its MAC. The IP goes through the helper's cached factory, while the MAC and index are parsed
 * directly.
 */
using System.Linq;

using ValteMex.Orion.Topology.Calculation;
using ValteMex.Orion.Topology.Calculation.Models;
using ValteMex.Orion.Topology.Calculation.FeatureProviders.Generators;
using ValteMex.Orion.Topology.Framework.Actions.FeatureProviders;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Features;

namespace ValteMex.Orion.Core.Topology.Calculation.FeatureProviders {
	internal class PhysicalAddressMapGenerator : IFeatureProviderGenerator {
		
		public IFeatureProvider Generate(ICollectionsStore collections, CalculationConfiguration config) {
			// A new helper per call means the IP cache is not shared between generated providers.
			var helper = new CalculationHelper();
			return PhysicalAddressMapFeatureProvider.CreateByIpAddress(
			                collections.GetCalculationData<TopologyInterface>()
			                    .SelectMany(it => it.Entries.Select(entry => new {IP = it.IPAddress, IfIndex = entry.InterfaceIndex, IfMac = entry.PhysicalAddress})),
			                it => helper.CreateIP(it.IP),
			                it => MacAddress.TryCreate(it.IfMac),
			                it => IfIndex.TryCreate(it.IfIndex));
		}

		public string Description => KnownFeatureProviders.PhysicalAddressMapFeatureProvider;
		
	}
	
}
