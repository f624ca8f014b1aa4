/*
 * Builds the interface address list provider: each address table is keyed by its IP address and
 * converted into an address feature.
 */
using ValteMex.Orion.Topology.Calculation.Models;
using ValteMex.Orion.Topology.Framework.Actions.L3;
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Calculation.FeatureProviders.Generators
{
	internal class InterfaceAddressGenerator : IFeatureProviderGenerator
	{
		public IFeatureProvider Generate(ICollectionsStore collections, CalculationConfiguration config)
		{
			CalculationHelper helper = new CalculationHelper();

			return InterfaceAddressListFeatureProvider.CreateByIpAddressFeature(
				collections.GetCalculationData<AddressTableInfo>(),
				it => helper.CreateIP(it.IpAddress),
				it => helper.CreateAddressFeature(it, helper.CreateIP));
		}

		public string Description
		{
			get
			{
				return KnownFeatureProviders.InterfaceAddressListFeatureProvider;
			}
		}
	}
}
