/*
 * Loader for Mib2Info records; the base class's LoadData moves them.
 */
using ValteMex.Orion.Topology.Calculation.Models;

namespace ValteMex.Orion.Topology.Calculation.Data.DataLoaders
{
	public class Mib2DataLoader : CalculationDataLoaderBase<Mib2Info>
	{
		public override string LoaderName => "Mib2DataLoader";
	}
}
