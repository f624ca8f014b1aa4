/*
 * Builds the CAM table feature provider from collected bridge data. Each bridge's entries become
 * records pairing the bridge's IP address with one entry's port and MAC address, and the provider
 * gets one converter for each part.
 */
using System.Linq;

using ValteMex.Orion.Topology.Calculation.Models;
using ValteMex.Orion.Topology.Framework.Actions.FeatureProviders;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Features;

namespace ValteMex.Orion.Topology.Calculation.FeatureProviders.Generators
{
	internal class BridgeGenerator : IFeatureProviderGenerator
	{
		public IFeatureProvider Generate(ICollectionsStore collections, CalculationConfiguration config)
		{
			CalculationHelper helper = new CalculationHelper();

			// Entries that fail IsValid are dropped before conversion, and SelectMany flattens the
			// per-bridge sequences into one stream.
			return CamTableFeatureProvider.CreateByIpAddress(
				collections.GetCalculationData<BridgeInfo>().Select(it => it.Entries.Where(entry => entry.IsValid()).Select(entry => new { IpAddress = it.IpAddress, entry.Port, entry.MacAddress })).SelectMany(it => it),
				it => helper.CreateIP(it.IpAddress),
				it => PortID.TryCreate(it.Port),
				it => helper.CreateMac(it.MacAddress)
			);
		}

		public string Description
		{
			get
			{
				return KnownFeatureProviders.CamTableFeatureProvider;
			}
		}
	}
}
