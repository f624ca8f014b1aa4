/*
 * Abstract contract for a database back end. Subclasses supply a DbConnection through
 * OpenConnection and a data source name, can create the target database, and build parameters and
 * data adapters for commands. They also supply the IMapVersionUpdater for the map, and must
 * release their resources in Dispose.
 */
using System;
using System.Data;
using System.Data.Common;

using ValteMex.Orion.Topology.Data.DataBaseUpdater;

namespace ValteMex.Orion.Topology.Data
{
    public abstract class ConnectionProviderBase : IDisposable
    {
        public abstract DbConnection OpenConnection { get; }
        public abstract string DataSourceName { get; }

        public abstract void CreateTargetDatabase();
        public abstract void Dispose();

        // DbParameter With Values or NoValue

        public abstract DbParameter ProvideDbParameter(string name, object value);
        public abstract DbParameter ProvideDbParameter(string name, SqlDbType type, int length, object value);
        /// <summary>
        /// Unlike the other overloads, this one takes no value, only the name, type and length.
        /// </summary>
        public abstract DbParameter ProvideNoValueDbParameter(string name, SqlDbType type, int length);
        public abstract DbParameter ProvideDbParameter(string name, SqlDbType type, object value);

        public abstract DbDataAdapter ProvideDbDataAdapter(DbCommand command);
        public abstract IMapVersionUpdater ProvideMapUpdater();
    }
}
