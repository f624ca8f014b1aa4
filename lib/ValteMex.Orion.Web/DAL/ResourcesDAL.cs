using System;
using System.Data;
using System.Data.SqlClient;
using ValteMex.Orion.Common;

namespace ValteMex.Orion.Web.DAL
{
    /// <summary>
    /// The resources placed on views, rows of table Resources.
    /// </summary>
    public static class ResourcesDAL
    {
        /// <summary>
        /// Calls the handler once for each resource of the view, with the reader on its row.
        /// </summary>
        public static void GetResourcesByViewID(int viewID, ResourcesDALReadDelegate handler)
        {
            var view = new ViewInfo { ViewID = viewID };
            using (SqlCommand command = SqlHelper.GetTextCommand("SELECT ResourceID, ViewID, ViewColumn, Position, ResourceName, ResourceFile, ResourceTitle, ResourceSubTitle FROM Resources WHERE ViewID = @ViewID"))
            {
                command.Parameters.AddWithValue("@ViewID", viewID);
                using (IDataReader reader = SqlHelper.ExecuteReader(command))
                {
                    while (reader.Read())
                    {
                        handler(reader, view);
                    }
                }
            }
        }

        /// <summary>
        /// Moves the resources of the column at or below the position one place down.
        /// </summary>
        public static void MoveAllOnePositionBelow(int viewId, int column, int position)
        {
            using (SqlCommand command = SqlHelper.GetTextCommand("UPDATE Resources SET Position = Position + 1 WHERE ViewID = @ViewID AND ViewColumn = @ViewColumn AND Position >= @Position"))
            {
                command.Parameters.AddWithValue("@ViewID", viewId);
                command.Parameters.AddWithValue("@ViewColumn", column);
                command.Parameters.AddWithValue("@Position", position);
                SqlHelper.ExecuteNonQuery(command);
            }
        }

        /// <summary>
        /// Without a position the resource goes to the end of the column. Returns the new
        /// resource's ID.
        /// </summary>
        public static int Insert(int viewId, int column, string resourceName, string resourceFile, string title, string subtitle, int? position)
        {
            using (SqlCommand command = SqlHelper.GetTextCommand(@"IF @Position IS NULL
    SELECT @Position = ISNULL(MAX(Position), 0) + 1 FROM Resources WHERE ViewID = @ViewID AND ViewColumn = @ViewColumn
INSERT INTO Resources (ViewID, ViewColumn, Position, ResourceName, ResourceFile, ResourceTitle, ResourceSubTitle)
VALUES (@ViewID, @ViewColumn, @Position, @ResourceName, @ResourceFile, @ResourceTitle, @ResourceSubTitle)
SELECT CAST(SCOPE_IDENTITY() AS INT)"))
            {
                command.Parameters.AddWithValue("@ViewID", viewId);
                command.Parameters.AddWithValue("@ViewColumn", column);
                command.Parameters.Add("@Position", SqlDbType.Int).Value = (object)position ?? DBNull.Value;
                command.Parameters.AddWithValue("@ResourceName", (object)resourceName ?? DBNull.Value);
                command.Parameters.AddWithValue("@ResourceFile", (object)resourceFile ?? DBNull.Value);
                command.Parameters.AddWithValue("@ResourceTitle", (object)title ?? DBNull.Value);
                command.Parameters.AddWithValue("@ResourceSubTitle", (object)subtitle ?? DBNull.Value);
                return (int)SqlHelper.ExecuteScalar(command);
            }
        }
    }
}
