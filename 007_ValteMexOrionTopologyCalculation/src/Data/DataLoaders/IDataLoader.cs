/*
 * Contract for a loader that is identified by LoaderName and loads data using a calculation
 * accessor and a collections store.
 */
namespace ValteMex.Orion.Topology.Calculation.Data.DataLoaders
{
    public interface IDataLoader
    {
        void LoadData(ICalculationDataAccessor calculationStoreAccessor, ICollectionsStore collectionsStore);
        string LoaderName { get; }
    }
}
