/*
 * Contract for typed data collections, keyed by element type, that can be read, added, merged
 * using an equality comparer, checked for presence, removed or all cleared.
 */
using System.Collections.Generic;

namespace ValteMex.Orion.Topology.Calculation.Data
{
    public interface ICalculationDataAccessor
    {
        List<T> GetDataCollection<T>();

        void AddDataCollection<T>(IEnumerable<T> data);

        void MergeDataCollection<T>(IEnumerable<T> data, IEqualityComparer<T> comparer);

        bool HasDataOfType<T>();

        void RemoveDataCollection<T>();
        void ClearDataCollections();
    }
}
