/*
 * Loader for BridgeInfo records; the base class's LoadData moves them.
 */
using ValteMex.Orion.Topology.Calculation.Models;

namespace ValteMex.Orion.Topology.Calculation.Data.DataLoaders
{
	public class BridgeDataLoader : CalculationDataLoaderBase<BridgeInfo>
	{
		public override string LoaderName => "BridgeDataLoader";
	}
}
