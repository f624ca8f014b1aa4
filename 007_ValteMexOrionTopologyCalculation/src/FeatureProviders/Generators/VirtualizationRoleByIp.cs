/*
 * Builds the virtualization role provider keyed by each virtualization node's IP. Each value
 * records the node's type and its guest IP addresses.
 */
using System.Collections.Generic;
using ValteMex.Orion.Topology.Calculation.Features;
using ValteMex.Orion.Topology.Calculation.Models;
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Calculation.FeatureProviders.Generators
{
    internal class VirtualizationRoleByIp : IFeatureProviderGenerator
    {
        public IFeatureProvider Generate(ICollectionsStore collections, CalculationConfiguration config)
        {
            return VirtualizationRoleProvider.CreateByIpAddress(
                             collections.GetCalculationData<VirtualizationNodeInfo>(),
                             i => Framework.Features.IpAddress.TryCreate(i.IPAddress),
                             i => new VirtualizationRole() { Type = i.Type, GuestAddresses = i.GuestIPAddresses ?? new List<string>() });
        }

        public string Description => KnownFeatureProviders.VirtualizationRoleFeatureProvider;
    }
}
