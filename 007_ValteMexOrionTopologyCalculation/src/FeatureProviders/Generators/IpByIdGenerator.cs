/*
 * Builds the IP address list provider keyed by node ID by joining two sources. The first is each
 * node's own IP_Address. The second is the addresses in address table entries whose interface type
 * is allowed by configuration. Address table rows are tied back to a node by matching the owning
 * record's IpAddress against node IPs.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Features;
using ValteMex.Orion.Topology.Calculation.Models;
using ValteMex.Orion.Topology.Framework.Actions.FeatureProviders;
using ValteMex.Orion.Topology.Common.Models;

namespace ValteMex.Orion.Topology.Calculation.FeatureProviders.Generators
{
    internal class IpByIdGenerator : IFeatureProviderGenerator
    {
        public IFeatureProvider Generate(ICollectionsStore collections, CalculationConfiguration config)
        {
            List<NodeTopology> nodeInfos = collections.GetCalculationData<NodeTopology>();
            ProviderConfig providerConfig = config.DataProviderConfig.FirstOrDefault(c => c.Key.Equals(KnownDataProviderConfigs.ProvideAlternativeIPs, StringComparison.InvariantCultureIgnoreCase));
            // Alternative IPs are used only when the ProvideAlternativeIPs setting is present and
            // equals "True", ignoring case. Otherwise no interface data is loaded, and
            // GetInterfaceType receives an empty list.
            bool providerAlternativeIPs = providerConfig != null && providerConfig.Value.Equals(bool.TrueString, StringComparison.InvariantCultureIgnoreCase);
            List<TopologyInterface> interfaceInfos = providerAlternativeIPs ? collections.GetCalculationData<TopologyInterface>() : new List<TopologyInterface>();
            // Does a linear search over nodes on each call and returns -1 when no node's
            // IP_Address parses to an equal address. The object cast makes the null check skip any
            // overloaded == on IpAddress.
            Func<IpAddress, int> GetId = s => (object)s == null ? -1 : nodeInfos.FirstOrDefault(n => s.Equals(IpAddress.TryCreate(n.IP_Address)))?.NodeID ?? -1;
            var helper = new CalculationHelper();
            HashSet<int> allowedInterfaceTypes = CalculationHelper.GetAlowedInterfaceTypes(config);
            return IpAddressListFeatureProvider.CreateByNodeId(
                    helper.JoinSequences(
                        nodeInfos.Select(entry => new { Id = entry.NodeID > 0 ? entry.NodeID : -1, IP = entry.IP_Address }),

                        collections.GetCalculationData<AddressTableInfo>()
                                   .SelectMany(entry => entry.Entries.Where(it => allowedInterfaceTypes.Contains(CalculationHelper.GetInterfaceType(IpAddress.TryCreate(entry.IpAddress), it.IfIndex, interfaceInfos)))
                                   .Select(e => new
                                   {
                                       Id = GetId(IpAddress.TryCreate(entry.IpAddress)),
                                       IP = e.IpAddress
                                   }))).ToList(),
                                    it => helper.CreateNodeId(it.Id),
                                    it => helper.CreateIP(it.IP));
        }

        public string Description => KnownFeatureProviders.IpAddressListFeatureProviderByNodeId;
    }
}
