// Stands in for SQL Server Compact's SqlCeParameter: a name and value bound to the SQLite command.
using System.Data;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeParameter
    {
        internal SqlCeParameter(string parameterName, SqlDbType sqlDbType)
        {
            ParameterName = parameterName;
            SqlDbType = sqlDbType;
        }

        public string ParameterName { get; private set; }

        public SqlDbType SqlDbType { get; private set; }

        public object Value { get; set; }
    }
}
