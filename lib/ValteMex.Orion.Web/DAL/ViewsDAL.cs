using System.Data;
using System.Data.SqlClient;
using ValteMex.Orion.Common;

namespace ValteMex.Orion.Web.DAL
{
    /// <summary>
    /// The website's views, rows of table Views.
    /// </summary>
    public static class ViewsDAL
    {
        /// <summary>
        /// Calls the handler once for each view, with the reader on its row.
        /// </summary>
        public static void GetAllRecords(ViewsDALReadDelegate handler)
        {
            using (SqlCommand command = SqlHelper.GetTextCommand("SELECT ViewID, ViewKey, ViewTitle, ViewType, Columns FROM Views"))
            using (IDataReader reader = SqlHelper.ExecuteReader(command))
            {
                while (reader.Read())
                {
                    handler(reader);
                }
            }
        }
    }
}
