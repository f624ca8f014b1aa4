/*
 * Loader for PortMapInfo records; the base class's LoadData does the copying.
 */
using ValteMex.Orion.Topology.Calculation.Models;

namespace ValteMex.Orion.Topology.Calculation.Data.DataLoaders
{
	public class PortMapDataLoader : CalculationDataLoaderBase<PortMapInfo>
	{
		public override string LoaderName => "PortMapDataLoader";
	}
}
