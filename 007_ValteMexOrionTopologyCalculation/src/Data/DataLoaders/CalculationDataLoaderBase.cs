namespace ValteMex.Orion.Topology.Calculation.Data.DataLoaders
{
	/// <summary>
	/// Moves the data of one element type from the calculation data into the collections the
	/// generators read.
	/// </summary>
	public abstract class CalculationDataLoaderBase<T> : IDataLoader where T : class
	{
		public abstract string LoaderName { get; }

		public void LoadData(ICalculationDataAccessor calculationStoreAccessor, ICollectionsStore collectionsStore)
		{
			collectionsStore.InsertDataIntoStore(calculationStoreAccessor.GetDataCollection<T>());
		}
	}
}
