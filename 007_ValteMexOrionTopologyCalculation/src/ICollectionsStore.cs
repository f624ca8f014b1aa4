/*
 * Contract for per-type calculation data, limited to reference types. Callers insert items with or
 * without an equality comparer, check whether a type is loaded, and read all items or only those
 * passing a filter.
 */
using System;
using System.Collections.Generic;

namespace ValteMex.Orion.Topology.Calculation
{
    public interface ICollectionsStore
    {
        void InsertDataIntoStore<T>(IList<T> collection, IEqualityComparer<T> comparer) where T : class;

        void InsertDataIntoStore<T>(IEnumerable<T> collection) where T : class;

        bool IsDataLoaded<T>() where T : class;

        List<T> GetCalculationData<T>() where T : class;

        List<T> GetCalculationData<T>(Func<T, bool> filter) where T : class;
    }
}
