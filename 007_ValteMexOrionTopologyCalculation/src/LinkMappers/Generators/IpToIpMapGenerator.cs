/*
 * Builds the IP-to-IP layer 2 port link mapper from neighbour data. CDP and LLDP entries are
 * projected into rows holding source IP and port and target IP and port.
 * CalculationHelper.JoinSequences joins the two sequences, and the result goes to
 * Layer2PortLinkMapper.
 */
using System.Globalization;
using System.Linq;
using ValteMex.Orion.Topology.Calculation.Features;
using ValteMex.Orion.Topology.Calculation.LinkMappers;
using ValteMex.Orion.Topology.Calculation.Models;
using ValteMex.Orion.Topology.Data.Models;
using ValteMex.Orion.Topology.Framework.Actions.LinkProviders;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Features;
using ValteMex.Orion.Topology.Framework.Links;

namespace ValteMex.Orion.Topology.Calculation.LinkMappers.Generators
{
	class IpToIpMapGenerator : ILinkMapperGenerator
	{
		public ILinkMapper Generate(ICollectionsStore collections, INodeFactory factory)
		{
			var helper = new CalculationHelper();
			// CDP rows get their local port from the entry's interface index, formatted with the
			// invariant culture and then parsed back. LLDP rows resolve the local port number
			// against the collections for the source IP. Both take the remote port from the
			// reported port text.
			var ipToIp = helper.JoinSequences(
				collections.GetCalculationData<CdpInfo>()
					.SelectMany(it => it.Entries
						.Select(entry => new
						{
							IpSource = it.IpAddress,
							PortSource = Layer2PortInfo.MakeFromIfIndex(
								helper.ParseIfIndex(entry.IfIndex.ToString(CultureInfo.InvariantCulture))),
							IpTarget = entry.IpAddress,
							PortTarget = helper.ParsePort(entry.DevicePort)
						}
					)
				), 
				collections.GetCalculationData<LldpInfo>()
					.SelectMany(it => it.Entries
						.Select(entry => new
						{
							IpSource = it.IpAddress,
                            PortSource = helper.ParsePortNumber(it.IpAddress, entry.LocalPortNumber, collections),
							IpTarget = entry.RemoteIpAddress,
							PortTarget = helper.ParsePort(entry.RemotePortId)
						}
					)
                )
			);

			// The first argument names the mapper. The selectors turn source and target addresses
			// into IP identifiers and pass both ports through unchanged.
			return Layer2PortLinkMapper.CreateIpToIp(
				"IP to IP (cdp, lldp)",
				factory,
				ipToIp,
				it => helper.CreateIP(it.IpSource),
				it => helper.CreateIP(it.IpTarget),
				it => it.PortSource,
				it => it.PortTarget
			);
		}

		public string Description { get; } = KnownTopologyLinkMappers.Layer2MapperIpToIp;
	}
}
