/*
 * Store that keeps the ConnectionProviderBase passed to its constructor; the settable Connection
 * property can replace it later.
 */
namespace ValteMex.Orion.Topology.Data.Storages
{
    public class DefaultStorage : StoreBase
    {
        public ConnectionProviderBase Connection { get; set; }

        public DefaultStorage(ConnectionProviderBase connectionProvider)
        {
            Connection = connectionProvider;
        }
    }
}
