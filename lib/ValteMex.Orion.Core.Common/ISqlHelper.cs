using System.Data;
using System.Data.SqlClient;

namespace ValteMex.Orion.Core.Common
{
    /// <summary>
    /// Runs commands against the product's database; DALs take it so that the connection handling
    /// stays with the caller.
    /// </summary>
    public interface ISqlHelper
    {
        SqlCommand GetTextCommand(string commandText);
        IDataReader ExecuteReader(SqlCommand command);
        int ExecuteNonQuery(SqlCommand command);
        object ExecuteScalar(SqlCommand command);
    }
}
