/*
 * Loader for RouteInfo records; the base class's LoadData does the copying.
 */
using ValteMex.Orion.Topology.Calculation.Models;

namespace ValteMex.Orion.Topology.Calculation.Data.DataLoaders
{
	public class RouteTableDataLoader : CalculationDataLoaderBase<RouteInfo>
	{
		public override string LoaderName => "RouteTableDataLoader";
	}
}
