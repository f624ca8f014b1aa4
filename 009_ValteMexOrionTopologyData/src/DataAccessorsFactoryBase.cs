/*
 * Base factory whose Initialize stores the given StoreBase and sets IsInitialized; subclasses then
 * resolve accessors by requested reference type through GetDataAccessor.
 */
using ValteMex.Orion.Topology.Data.Storages;

namespace ValteMex.Orion.Topology.Data
{
    public abstract class DataAccessorsFactoryBase
    {
        protected StoreBase store;
        protected virtual bool IsInitialized { get; set; }


        public virtual void Initialize(StoreBase storage)
        {
            store = storage;
            IsInitialized = true;
        }

        public abstract T GetDataAccessor<T>() where T : class;
    }
}
