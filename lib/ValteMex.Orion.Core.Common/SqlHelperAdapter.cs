using System.Data;
using System.Data.SqlClient;
using ValteMex.Orion.Common;

namespace ValteMex.Orion.Core.Common
{
    /// <summary>
    /// ISqlHelper over the static SqlHelper, so each call uses its own connection to the product's
    /// database.
    /// </summary>
    public class SqlHelperAdapter : ISqlHelper
    {
        public SqlCommand GetTextCommand(string commandText)
        {
            return SqlHelper.GetTextCommand(commandText);
        }

        public IDataReader ExecuteReader(SqlCommand command)
        {
            return SqlHelper.ExecuteReader(command);
        }

        public int ExecuteNonQuery(SqlCommand command)
        {
            return SqlHelper.ExecuteNonQuery(command);
        }

        public object ExecuteScalar(SqlCommand command)
        {
            return SqlHelper.ExecuteScalar(command);
        }
    }
}
