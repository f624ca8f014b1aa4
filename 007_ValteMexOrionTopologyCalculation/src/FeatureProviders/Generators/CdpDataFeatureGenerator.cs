/*
 * Builds the CDP data feature provider: each collected CdpInfo is keyed by its converted IP
 * address, and its entry list becomes the node's CDP feature.
 */
using System.Linq;

using ValteMex.Orion.Topology.Calculation.Models;
using ValteMex.Orion.Topology.Framework.Actions.FeatureProviders;
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Calculation.FeatureProviders.Generators
{
	public class CdpDataFeatureGenerator : IFeatureProviderGenerator
	{
		public IFeatureProvider Generate(ICollectionsStore collections, CalculationConfiguration config)
		{
			CalculationHelper helper = new CalculationHelper();

			return CdpEntryItemListFeatureProvider.CreateByNodeIdFeature(
				collections.GetCalculationData<CdpInfo>().ToList(),
				it => helper.CreateIP(it.IpAddress),
				it => helper.CreateCdpFeature(it.Entries)
				);
		}

		public string Description
		{
			get
			{
				return KnownFeatureProviders.CdpDataFeatureProvider;
			}
		}

	}
}
