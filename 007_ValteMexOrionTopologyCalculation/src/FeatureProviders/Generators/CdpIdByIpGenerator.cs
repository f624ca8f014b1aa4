/*
 * Builds a provider that maps IP addresses to CDP device IDs, using the entries of every collected
 * CdpInfo, flattened into one sequence.
 */
using System.Linq;

using ValteMex.Orion.Topology.Calculation.Models;
using ValteMex.Orion.Topology.Framework.Actions.FeatureProviders;
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Calculation.FeatureProviders.Generators
{
	internal class CdpIdByIpGenerator : IFeatureProviderGenerator
	{
		public IFeatureProvider Generate(ICollectionsStore collections, CalculationConfiguration config)
		{
			CalculationHelper helper = new CalculationHelper();

			return CdpDeviceIDFeatureProvider.CreateByIpAddress(
				collections.GetCalculationData<CdpInfo>().
					SelectMany(it => it.Entries).
					Select(entry => new { IP = entry.IpAddress, DeviceID = entry.DeviceId }),
				it => helper.CreateIP(it.IP),
				it => helper.CreateCdp(it.DeviceID));
		}

		public string Description
		{
			get
			{
				return KnownFeatureProviders.CdpDeviceIDFeatureProvider;
			}
		}
	}
}
