/*
 * Builds the port-to-interface map provider, keyed by device IP, from the collected PortMapInfo
 * records. Each record's entries are flattened with the parent's IP. The port and interface index
 * are wrapped with TryCreate inside the projection, so the two value selectors only return the
 * already created objects.
 */
using System.Linq;
using System.Linq.Expressions;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Features;
using ValteMex.Orion.Topology.Calculation.Models;
using ValteMex.Orion.Topology.Framework.Actions.FeatureProviders;

namespace ValteMex.Orion.Topology.Calculation.FeatureProviders.Generators
{
    internal class PortInterfaceMapGenerator : IFeatureProviderGenerator
    {
        public IFeatureProvider Generate(ICollectionsStore collections, CalculationConfiguration config)
        {
            CalculationHelper helper = new CalculationHelper();
            return PortInterfaceMapFeatureProvider.CreateByIpAddress(
                collections.GetCalculationData<PortMapInfo>()
                    .SelectMany(it => it.Entries.Select(entry => new { IP = it.IPAddress, IfIndex = IfIndex.TryCreate(entry.InterfaceIndex), Port = PortID.TryCreate(entry.Port) })),
                it => helper.CreateIP(it.IP),
                it => it.Port,
                it => it.IfIndex
                );
        }

        public string Description => KnownFeatureProviders.PortInterfaceMapFeatureProvider;
    }
}
