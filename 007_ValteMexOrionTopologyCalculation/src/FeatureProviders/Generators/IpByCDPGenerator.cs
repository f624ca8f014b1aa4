using System.Linq;
using System.Linq.Expressions;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Features;
using ValteMex.Orion.Topology.Calculation.Models;
using ValteMex.Orion.Topology.Framework.Actions.FeatureProviders;

namespace ValteMex.Orion.Topology.Calculation.FeatureProviders.Generators
{
    /// <summary>
    /// Maps device IDs reported by the discovery protocol to the IP addresses announced alongside
    /// them.
    /// </summary>
    internal class IpByCDPGenerator : IFeatureProviderGenerator
    {
        public IFeatureProvider Generate(ICollectionsStore collections, CalculationConfiguration config)
        {
            CalculationHelper helper = new CalculationHelper();
            // The device ID is read as a MAC address, and only addresses that pass GetValidAddress
            // become keys; both directions, IP to MAC and MAC to IP, are enabled here.
            return IpAddressListFeatureProvider.CreateByMac(
                collections.GetCalculationData<CdpInfo>()
                    .SelectMany(it => it.Entries)
                    .Select(elem => new { IP = elem.IpAddress, MAC = elem.DeviceId }),
                it => helper.GetValidAddress(helper.CreateMac(it.MAC)),
                it => helper.CreateIP(it.IP),
                allowIpToMac: true,
                allowMacToIp: true);
        }

        public string Description => KnownFeatureProviders.IpAddressListFeatureProviderByCdp;
    }
}
