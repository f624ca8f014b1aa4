/*
 * Loader for TopologyInterface records; the base class's LoadData does the copying.
 */
using ValteMex.Orion.Topology.Calculation.Models;

namespace ValteMex.Orion.Topology.Calculation.Data.DataLoaders
{
	public class InterfacesDataLoader : CalculationDataLoaderBase<TopologyInterface>
	{
		public override string LoaderName => "InterfacesDataLoader";
	}
}
