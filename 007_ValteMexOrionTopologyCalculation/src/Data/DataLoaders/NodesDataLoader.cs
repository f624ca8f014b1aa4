/*
 * Loader for NodeTopology records; the base class's LoadData moves them.
 */
using ValteMex.Orion.Topology.Common.Models;

namespace ValteMex.Orion.Topology.Calculation.Data.DataLoaders
{
	public class NodesDataLoader : CalculationDataLoaderBase<NodeTopology>
	{
		public override string LoaderName => "NodesDataLoader";
	}
}
