/*
 * Loader for AddressTableInfo records; the base class's LoadData does the copying.
 */
using ValteMex.Orion.Topology.Calculation.Models;

namespace ValteMex.Orion.Topology.Calculation.Data.DataLoaders
{
	public class AddressTableDataLoader : CalculationDataLoaderBase<AddressTableInfo>
	{
		public override string LoaderName => "AddressTableDataLoader";
	}
}
