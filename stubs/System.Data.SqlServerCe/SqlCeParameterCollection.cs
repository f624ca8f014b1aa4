// Stands in for SQL Server Compact's SqlCeParameterCollection.
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeParameterCollection : IEnumerable
    {
        private readonly List<SqlCeParameter> parameters = new List<SqlCeParameter>();

        public int Count
        {
            get { return parameters.Count; }
        }

        public SqlCeParameter Add(string parameterName, SqlDbType type)
        {
            var parameter = new SqlCeParameter(parameterName, type);
            parameters.Add(parameter);
            return parameter;
        }

        public SqlCeParameter AddWithValue(string parameterName, object value)
        {
            // SqlDbType is always Variant here; SQL Server Compact infers it from the value.
            var parameter = new SqlCeParameter(parameterName, SqlDbType.Variant) { Value = value };
            parameters.Add(parameter);
            return parameter;
        }

        public IEnumerator GetEnumerator()
        {
            return parameters.GetEnumerator();
        }
    }
}
