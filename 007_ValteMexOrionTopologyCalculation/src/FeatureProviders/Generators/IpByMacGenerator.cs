/*
 * Builds the IP address list provider keyed by MAC address from two joined sources. The first is
 * the physical address of each interface whose type is allowed by configuration, paired with its
 * device's IP. The second is each ARP cache entry, pairing an IP with a MAC. Both projections
 * share one anonymous shape with IP and MAC strings, so JoinSequences can take them together.
 */
using System.Linq;
using System.Collections.Generic;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Features;
using ValteMex.Orion.Topology.Calculation.Models;
using ValteMex.Orion.Topology.Framework.Actions.FeatureProviders;

namespace ValteMex.Orion.Topology.Calculation.FeatureProviders.Generators
{
    internal class IpByMacGenerator : IFeatureProviderGenerator
    {
        public IFeatureProvider Generate(ICollectionsStore collections, CalculationConfiguration config)
        {
            CalculationHelper helper = new CalculationHelper();
            HashSet<int> alowedInterfaceTypes = CalculationHelper.GetAlowedInterfaceTypes(config);
            return IpAddressListFeatureProvider.CreateByMac(
                    helper.JoinSequences(
                        collections.GetCalculationData<TopologyInterface>()
                                   .SelectMany(
                                        it => it.Entries.Where(entry => alowedInterfaceTypes.Contains(entry.InterfaceType))
                                                        .Select(
                                                            entry => new
                                                            {
                                                                IP = it.IPAddress,
                                                                MAC = entry.PhysicalAddress
                                                            })),

                        collections.GetCalculationData<ArpCacheInfo>()
                                   .SelectMany(it => it.Entries)
                                   .Select(
                                        entry => new
                                        {
                                            IP = entry.IpAddress,
                                            MAC = entry.MacAddress
                                        })),

                    it => helper.GetValidAddress(helper.CreateMac(it.MAC)),
                    it => helper.CreateIP(it.IP),
                    allowIpToMac: true,
                    allowMacToIp: false);
        }

        public string Description => KnownFeatureProviders.IpAddressListFeatureProviderByMac;
    }
}
