/*
 * Loader for IpAddressRange records; the base class's LoadData does the copying.
 */
using ValteMex.Orion.Topology.Common;

namespace ValteMex.Orion.Topology.Calculation.Data.DataLoaders
{
	public class IpAddressRangesDataLoader : CalculationDataLoaderBase<IpAddressRange>
	{
		public override string LoaderName => "IpAddressRangesDataLoader";
	}
}
