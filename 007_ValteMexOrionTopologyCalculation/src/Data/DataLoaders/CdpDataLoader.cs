/*
 * Loader for CdpInfo records; the base class's LoadData moves them.
 */
using ValteMex.Orion.Topology.Calculation.Models;

namespace ValteMex.Orion.Topology.Calculation.Data.DataLoaders
{
	public class CdpDataLoader : CalculationDataLoaderBase<CdpInfo>
	{
		public override string LoaderName => "CdpDataLoader";
	}
}
