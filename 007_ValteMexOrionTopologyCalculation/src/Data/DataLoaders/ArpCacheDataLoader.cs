/*
 * Loader for ArpCacheInfo records; the base class's LoadData does the copying.
 */
using ValteMex.Orion.Topology.Calculation.Models;

namespace ValteMex.Orion.Topology.Calculation.Data.DataLoaders
{
	public class ArpCacheDataLoader : CalculationDataLoaderBase<ArpCacheInfo>
	{
		public override string LoaderName => "ArpCacheDataLoader";
	}
}
