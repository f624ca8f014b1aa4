/*
 * Builds a provider that links LLDP neighbours, named by their reported system name, directly to
 * the polling device's IP. It wraps that provider in a LinkMapperLinkProvider together with the
 * given mapper list.
 */
using System.Collections.Generic;
using System.Linq;
using ValteMex.Orion.Topology.Calculation.Features;
using ValteMex.Orion.Topology.Calculation.LinkMappers;
using ValteMex.Orion.Topology.Calculation.Models;
using ValteMex.Orion.Topology.Data.Models;
using ValteMex.Orion.Topology.Framework.Actions.LinkProviders;
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Calculation.LinkProviders.Generators
{
	internal class SysnameDirectProviderGenerator : ILinkProvidersGenerator
	{
		public ILinkProvider Generate(
				ICollectionsStore collections,
				INodeFactory factory,
				List<ILinkMapper> mappers)
		{
			var helper = new CalculationHelper();
			// Each LLDP entry yields one sysname/IP pair, so a device with several neighbours
			// produces several pairs that share its IP.
			return new LinkMapperLinkProvider(
				SysnameDirectLinkProvider.CreateByIpAddress(
					"Sysname to IP",
					true,
					factory,
					collections.GetCalculationData<LldpInfo>()
						.SelectMany(it => it.Entries
							.Select(entry => new { Sysname = entry.RemoteSystemName, IP = it.IpAddress })
					),
					it => helper.CreateSysname(it.Sysname),
					it => helper.CreateIP(it.IP)
				),
				mappers
			);
		}

		public string Description { get; } = KnownTopologyLinkProviders.SysnameDirectLinkProvider;
	}
}
