/*
 * Empty abstract base type for stores; DataAccessorsFactoryBase.Initialize accepts any subclass of
 * it.
 */
namespace ValteMex.Orion.Topology.Data.Storages
{
    public abstract class StoreBase
    {
    }
}
