/*
 * Builds the interface index map feature provider, keyed by device IP, from the collected
 * TopologyInterface records. Each record's entries are flattened so every row carries its parent's
 * IPAddress. The helper turns that string into the IP key, while IfName.TryCreate and
 * IfIndex.TryCreate wrap the entry's interface name and index.
 */
using System.Linq;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Features;
using ValteMex.Orion.Topology.Calculation.Models;
using ValteMex.Orion.Topology.Framework.Actions.FeatureProviders;

namespace ValteMex.Orion.Topology.Calculation.FeatureProviders.Generators
{
    internal class InterfaceIndexMapGenerator : IFeatureProviderGenerator
    {
        public IFeatureProvider Generate(ICollectionsStore collections, CalculationConfiguration config)
        {
            CalculationHelper helper = new CalculationHelper();
            return InterfaceIndexMapFeatureProvider.CreateByIpAddress(
                    collections.GetCalculationData<TopologyInterface>()
                    .SelectMany(
                        it => it.Entries.Select(entry => new { IP = it.IPAddress, entry.InterfaceIndex, entry.InterfaceName })),

                    it => helper.CreateIP(it.IP),
                    it => IfName.TryCreate(it.InterfaceName),
                    it => IfIndex.TryCreate(it.InterfaceIndex));
        }

        public string Description => KnownFeatureProviders.InterfaceIndexMapFeatureProvider;
    }
}
