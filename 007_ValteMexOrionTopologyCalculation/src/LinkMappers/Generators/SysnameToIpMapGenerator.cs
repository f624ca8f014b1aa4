/*
 * Builds an LLDP-only layer 2 port link mapper that links a neighbour, identified by its reported
 * system name, to the polling device, identified by its IP.
 */
using System.Linq;
using ValteMex.Orion.Topology.Calculation.Features;
using ValteMex.Orion.Topology.Calculation.LinkMappers;
using ValteMex.Orion.Topology.Calculation.Models;
using ValteMex.Orion.Topology.Framework.Actions.LinkProviders;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Features;
using ValteMex.Orion.Topology.Framework.Links;

namespace ValteMex.Orion.Topology.Calculation.LinkMappers.Generators
{
	class SysnameToIpMapGenerator : ILinkMapperGenerator
	{
		public ILinkMapper Generate(ICollectionsStore collections, INodeFactory factory) 
		{
			var helper = new CalculationHelper();
			// The direction is reversed relative to the LLDP entry. The remote side, with its
			// system name and remote port ID, is the source. The polling device's IP and its
			// resolved local port number form the target.
			return Layer2PortLinkMapper.CreateSysnameToIp(
				"Sysname to IP (lldp)",
				factory,
				collections.GetCalculationData<LldpInfo>()
					.SelectMany(it => it.Entries
						.Select(entry => new
						{
							IP = it.IpAddress,
							PortSource = helper.ParsePort(entry.RemotePortId),
							Sysname = entry.RemoteSystemName,
							PortTarget = helper.ParsePortNumber(it.IpAddress, entry.LocalPortNumber, collections)
						}
					)
				),
				it => helper.CreateSysname(it.Sysname),
				it => helper.CreateIP(it.IP),
				it => it.PortSource,
				it => it.PortTarget
			);
		}

		public string Description { get; } = KnownTopologyLinkMappers.Layer2MapperSysnameToIp;
	}
}
