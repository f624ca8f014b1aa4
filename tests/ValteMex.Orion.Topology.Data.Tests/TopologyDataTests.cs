/*
 * Checks that the neighbour entry constructors put every argument into the matching property. It
 * also checks that a data accessors factory becomes initialized once given a storage, and keeps
 * that storage with the connection provider passed to it. Minimal subclasses expose the factory's
 * protected state and stand in for a real connection provider.
 */
using System;
using System.Data;
using System.Data.Common;
using ValteMex.Orion.Topology.Data.DataBaseUpdater;
using ValteMex.Orion.Topology.Data.Models.Topology;
using ValteMex.Orion.Topology.Data.Storages;
using Xunit;

namespace ValteMex.Orion.Topology.Data.Tests
{
    public class TopologyDataTests
    {
        /// <summary>
        /// Only DataSourceName returns a value. Every member that would reach a database throws
        /// NotSupportedException, so any database use during the test fails at once.
        /// </summary>
        private class NamedProvider : ConnectionProviderBase
        {
            public override DbConnection OpenConnection { get { throw new NotSupportedException(); } }
            public override string DataSourceName { get { return "topology"; } }
            public override void CreateTargetDatabase() { }
            public override void Dispose() { }
            public override DbParameter ProvideDbParameter(string name, object value) { throw new NotSupportedException(); }
            public override DbParameter ProvideDbParameter(string name, SqlDbType type, int length, object value) { throw new NotSupportedException(); }
            public override DbParameter ProvideNoValueDbParameter(string name, SqlDbType type, int length) { throw new NotSupportedException(); }
            public override DbParameter ProvideDbParameter(string name, SqlDbType type, object value) { throw new NotSupportedException(); }
            public override DbDataAdapter ProvideDbDataAdapter(DbCommand command) { throw new NotSupportedException(); }
            public override IMapVersionUpdater ProvideMapUpdater() { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Exposes the protected IsInitialized flag and store field. GetDataAccessor returns null
        /// because no accessor is needed here.
        /// </summary>
        private class StorageFactory : DataAccessorsFactoryBase
        {
            public bool Initialized { get { return IsInitialized; } }
            public StoreBase Store { get { return store; } }
            public override T GetDataAccessor<T>() { return null; }
        }

        [Fact]
        public void NeighbourEntriesKeepEveryArgumentInItsPlace()
        {
            // Every value differs from the others, so a swapped constructor argument would break
            // one of the assertions below.
            var lldp = new LldpEntry(3, 12, 7, "Gi0/1", "uplink", "core-sw", "10.0.0.2");
            Assert.Equal(3, lldp.NodeId);
            Assert.Equal(12, lldp.LocalPortNumber);
            Assert.Equal(7, lldp.RemoteIfIndex);
            Assert.Equal("Gi0/1", lldp.RemotePortId);
            Assert.Equal("uplink", lldp.RemotePortDescription);
            Assert.Equal("core-sw", lldp.RemoteSystemName);
            Assert.Equal("10.0.0.2", lldp.RemoteIpAddress);

            var cdp = new CdpEntry(3, 5, 1, "10.0.0.9", "edge-sw", "Fa0/2", "IOS 15");
            // The properties are compared as one array in constructor order, so one failure
            // message shows every position.
            Assert.Equal(new object[] { 3, 5, 1, "10.0.0.9", "edge-sw", "Fa0/2", "IOS 15" },
                new object[] { cdp.NodeId, cdp.IfIndex, cdp.CacheAddressType, cdp.IpAddress, cdp.DeviceId, cdp.DevicePort, cdp.CacheVersion });
        }

        [Fact]
        public void FactoryHoldsTheStorageWithItsConnectionProvider()
        {
            var provider = new NamedProvider();
            var factory = new StorageFactory();
            Assert.False(factory.Initialized);

            factory.Initialize(new DefaultStorage(provider));

            Assert.True(factory.Initialized);
            // Assert.Same requires the very provider instance passed in, not an equal copy.
            Assert.Same(provider, Assert.IsType<DefaultStorage>(factory.Store).Connection);
        }
    }
}
