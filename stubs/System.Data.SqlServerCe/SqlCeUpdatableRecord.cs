// Stands in for SQL Server Compact's SqlCeUpdatableRecord: the values of a row to insert.
using System.Collections.Generic;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeUpdatableRecord
    {
        private readonly IList<string> columns;
        private readonly Dictionary<int, object> values = new Dictionary<int, object>();

        internal SqlCeUpdatableRecord(IList<string> columns)
        {
            this.columns = columns;
        }

        internal IDictionary<int, object> Values
        {
            get { return values; }
        }

        public object this[string name]
        {
            get { return values[columns.IndexOf(name)]; }
            set { SetValue(IndexOf(name), value); }
        }

        public void SetValue(int ordinal, object value)
        {
            values[ordinal] = value;
        }

        public void SetGuid(int ordinal, Guid value)
        {
            SetValue(ordinal, value);
        }

        public void SetString(int ordinal, string value)
        {
            SetValue(ordinal, value);
        }

        public void SetInt32(int ordinal, int value)
        {
            SetValue(ordinal, value);
        }

        public void SetInt64(int ordinal, long value)
        {
            SetValue(ordinal, value);
        }

        public void SetDateTime(int ordinal, DateTime value)
        {
            SetValue(ordinal, value);
        }

        private int IndexOf(string name)
        {
            int ordinal = columns.IndexOf(name);
            if (ordinal < 0) throw new IndexOutOfRangeException(name);
            return ordinal;
        }
    }
}
