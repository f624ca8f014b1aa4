/*
 * Builds the route table entry list provider keyed by device IP. Each route record is copied into
 * a new RouteInfo that keeps only entries whose route type is in the allowed set. The entry's
 * interface, found through the owner's IP and the entry's IfIndex in the interface data, must also
 * have an allowed type. CreateRouteFeature then turns each filtered record into the feature value.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Features;
using ValteMex.Orion.Topology.Calculation.Models;
using ValteMex.Orion.Topology.Framework.Actions.L3;
using System.Collections.Generic;

namespace ValteMex.Orion.Topology.Calculation.FeatureProviders.Generators
{
    internal class RouteEntriesGenerator : IFeatureProviderGenerator
    {
        public IFeatureProvider Generate(ICollectionsStore collections, CalculationConfiguration config)
        {
            CalculationHelper helper = new CalculationHelper();
            var interfaceInfos = collections.GetCalculationData<TopologyInterface>();
            HashSet<int> allowedRouteTypes = CalculationHelper.GetAlowedRouteTypes(config);
            HashSet<int> alowedInterfaceTypes = CalculationHelper.GetAlowedInterfaceTypes(config);
            return RouteTableEntryListFeatureProvider.CreateByIpAddressFeature(
                    collections.GetCalculationData<RouteInfo>().Select(r => new RouteInfo()
                    {
                        IpAddress = r.IpAddress,
                        Entries = r.Entries.Where(e => allowedRouteTypes.Contains(e.RouteType) && alowedInterfaceTypes.Contains(CalculationHelper.GetInterfaceType(IpAddress.TryCreate(r.IpAddress), e.IfIndex, interfaceInfos))).ToList()
                    }),
                it => helper.CreateIP(it.IpAddress),
                it => helper.CreateRouteFeature(it, helper.CreateIP));
        }

        public string Description => KnownFeatureProviders.RouteTableEntryListFeatureProvider;
    }
}
