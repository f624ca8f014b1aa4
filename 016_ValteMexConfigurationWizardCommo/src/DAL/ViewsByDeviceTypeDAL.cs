/*
 * Maps the ViewsByDeviceType table, which pairs a device type and an object type with a view id,
 * to and from ViewsByDeviceType objects. Reads return every row. Inserts and updates rerun one
 * command per element, with the parameters cleared and bound again each time. Updates locate rows
 * by DeviceType alone.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

using ValteMex.Orion.Core.Common;

namespace ValteMex.ConfigurationWizard.Common.DAL
{
    /// <summary>
    /// Views By Device Type Data Access Layer
    /// </summary>
    public class ViewsByDeviceTypeDAL
    {
        /// <summary>
        /// Database connection
        /// </summary>
        private ISqlHelper sqlHelper;

        /// <summary>
        /// Construct views by device type Data Access Layer
        /// </summary>
        /// <param name="sqlHelper">Database connection</param>
        public ViewsByDeviceTypeDAL(ISqlHelper sqlHelper)
        {
            // A null helper is accepted here and fails only at the first query.
            this.sqlHelper = sqlHelper;
        }

        /// <summary>
        /// Get Views By Device Types
        /// </summary>
        /// <returns>Views By Device Types as List</returns>
        public IList<ViewsByDeviceType> GetViewsByDeviceType()
        {
            var viewsByDeviceType = new List<ViewsByDeviceType>();
            using (var cmd = this.sqlHelper.GetTextCommand("SELECT [DeviceType], [ObjectType], [ViewID] FROM [dbo].[ViewsByDeviceType]"))
            {
                using (var reader = this.sqlHelper.ExecuteReader(cmd))
                {
                    while (reader.Read())
                    {
                        // DeviceType and ObjectType become null for database NULLs. ViewID is read
                        // with GetInt32 and must be non-null.
                        var viewByDeviceType = new ViewsByDeviceType
                            {
                                DeviceType = reader[0] as string,
                                ObjectType = reader[1] as string,
                                ViewId = reader.GetInt32(2)
                            };
                        viewsByDeviceType.Add(viewByDeviceType);
                    }
                }
            }

            return viewsByDeviceType;
        }

        /// <summary>
        /// Insert Views By Device Types
        /// </summary>
        /// <param name="values">Collection of Views By Device Types</param>
        public void InsertViewsByDeviceType(IEnumerable<ViewsByDeviceType> values)
        {
            string cmdText = @"INSERT INTO [dbo].[ViewsByDeviceType]
            ([DeviceType]
            ,[ObjectType]
            ,[ViewID])
            VALUES
            (@DeviceType
            ,@ObjectType
            ,@ViewId)";

            using (SqlCommand cmd = this.sqlHelper.GetTextCommand(cmdText))
            {
                // Each element executes separately. An empty sequence sends nothing, and rows
                // inserted before a failing one remain.
                foreach (ViewsByDeviceType viewByDeviceType in values)
                {
                    // The command is reused, so without clearing each pass would add another set
                    // of parameters with the same names.
                    cmd.Parameters.Clear();
                    cmd.Parameters.AddWithValueEx("@DeviceType", viewByDeviceType.DeviceType);
                    cmd.Parameters.AddWithValueEx("@ObjectType", viewByDeviceType.ObjectType);
                    cmd.Parameters.AddWithValueEx("@ViewId", viewByDeviceType.ViewId);
                    this.sqlHelper.ExecuteNonQuery(cmd);
                }
            }
        }

        /// <summary>
        /// Update Views By Device Types
        /// </summary>
        /// <param name="values">Collection of Views By Device Types</param>
        public void UpdateViewsByDeviceType(IEnumerable<ViewsByDeviceType> values)
        {
            // Every row with the given DeviceType gets the new ObjectType and ViewID, so rows
            // sharing a DeviceType end up identical in those columns. A DeviceType with no
            // existing row changes nothing and is not inserted.
            string cmdText = @"UPDATE [dbo].[ViewsByDeviceType]
            SET [ObjectType] = @ObjectType
            ,[ViewID] = @ViewId
            WHERE [DeviceType] = @DeviceType";
            using (SqlCommand cmd = this.sqlHelper.GetTextCommand(cmdText))
            {
                foreach (ViewsByDeviceType viewByDeviceType in values)
                {
                    cmd.Parameters.Clear();
                    cmd.Parameters.AddWithValueEx("@DeviceType", viewByDeviceType.DeviceType);
                    cmd.Parameters.AddWithValueEx("@ObjectType", viewByDeviceType.ObjectType);
                    cmd.Parameters.AddWithValueEx("@ViewId", viewByDeviceType.ViewId);
                    this.sqlHelper.ExecuteNonQuery(cmd);
                }
            }
        }
    }
}
