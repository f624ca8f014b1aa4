/*
 * Contract for creating a data loader, or finding its type, from a description.
 */
using System;

namespace ValteMex.Orion.Topology.Calculation.Data.DataLoaders
{
    public interface IDataLoadersFactory
    {
        IDataLoader CreateLoader(string description);

        Type GetLoaderTypeByDescription(string description);
    }
}
