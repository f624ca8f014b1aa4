/*
 * Loader for VirtualizationNodeInfo records; the base class's LoadData does the copying for it.
 */
using ValteMex.Orion.Topology.Calculation.Models;

namespace ValteMex.Orion.Topology.Calculation.Data.DataLoaders
{
	public class VirtualizationDataLoader : CalculationDataLoaderBase<VirtualizationNodeInfo>
	{
		public override string LoaderName => "VirtualizationDataLoader";
	}
}
