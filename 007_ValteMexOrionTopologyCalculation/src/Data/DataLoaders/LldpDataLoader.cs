/*
 * Loader for LldpInfo records; the base class's LoadData moves them.
 */
using ValteMex.Orion.Topology.Calculation.Models;

namespace ValteMex.Orion.Topology.Calculation.Data.DataLoaders
{
	public class LldpDataLoader : CalculationDataLoaderBase<LldpInfo>
	{
		public override string LoaderName => "LldpDataLoader";
	}
}
