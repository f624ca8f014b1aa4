/*
 * Loader for Subnet records; the base class's LoadData moves them.
 */
using ValteMex.Orion.Core.Models.Discovery;

namespace ValteMex.Orion.Topology.Calculation.Data.DataLoaders
{
	public class SubnetsDataLoader : CalculationDataLoaderBase<Subnet>
	{
		public override string LoaderName => "SubnetsDataLoader";
	}
}
