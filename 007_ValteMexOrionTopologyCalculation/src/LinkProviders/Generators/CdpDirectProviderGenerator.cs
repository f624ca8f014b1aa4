/*
 * Builds a CDP direct link provider from the stored CdpInfo calculation data and wraps it in a
 * LinkMapperLinkProvider together with the supplied mappers, so that CDP device IDs are matched to
 * nodes by IP address.
 */
using System.Collections.Generic;
using System.Linq;
using ValteMex.Orion.Topology.Calculation.Models;
using ValteMex.Orion.Topology.Common.Models;
using ValteMex.Orion.Topology.Framework.Actions.LinkProviders;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Features;

namespace ValteMex.Orion.Topology.Calculation.LinkProviders.Generators
{
    internal class CdpDirectProviderGenerator : ILinkProvidersGenerator
    {
        public ILinkProvider Generate(ICollectionsStore collections, INodeFactory factory, List<ILinkMapper> mappers)
        {
            var helper = new CalculationHelper();
            // Each CdpInfo is flattened into one pair per entry, joining the entry's device ID
            // with the CdpInfo's own IP address, so a CdpInfo with three entries yields three
            // pairs that share one IP.
            return new LinkMapperLinkProvider(CdpDirectLinkProvider.CreateByIpAddress("cdp ID to IP", true, factory,
                    collections.GetCalculationData<CdpInfo>().SelectMany(it => it.Entries.Select(entry => new
                        {
                            DeviceID = entry.DeviceId,
                            IP = it.IpAddress
                        })), entry => helper.CreateIP(entry.IP), entry => helper.CreateCdp(entry.DeviceID)),
                mappers);
        }

        public string Description
        {
            get { return KnownTopologyLinkProviders.CdpDirectLinkProvider; }
        }
    }
}
