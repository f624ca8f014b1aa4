/*
 * Inserts, lists, counts and deletes rows of the Volumes table. InsertVolume refuses a second
 * volume with the same NodeID and VolumeIndex and writes the outcome back into Volume.ID.
 * GetNodeVolumes reads a node's rows back, and NodeBLDAL calls it when volumes are wanted.
 * DeleteVolume removes a volume together with its 'V' poller rows.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ValteMex.Common.Snmp;
using ValteMex.Logging;
using ValteMex.Orion.Common;
using ValteMex.Orion.Core.Common.Models;

namespace ValteMex.Orion.Core.BusinessLayer.DAL
{
    /// <summary>
    /// Reads and writes rows of the Volumes table.
    /// </summary>
    public static class VolumeDAL
    {
        /// <summary>
        /// Used only for the debug line after each insert attempt.
        /// </summary>
        private static readonly Log log = new Log();

        /// <summary>
        /// Returns the id of the new volume, or -1 when the node already has a volume of that index.
        /// </summary>
        public static int InsertVolume(Volume volume)
        {
            // The duplicate test and the insert share one batch, which returns -1 or the new
            // identity as a single scalar.
            using (SqlCommand command = SqlHelper.GetTextCommand(@"IF EXISTS (SELECT * FROM Volumes WHERE NodeID = @NodeID AND VolumeIndex = @VolumeIndex)
  SELECT -1
ELSE
BEGIN
  INSERT INTO Volumes (NodeID, VolumeIndex, VolumeTypeID, VolumeType, VolumeTypeIcon, VolumeDescription, Caption, FullName, Status, NextPoll, NextRediscovery, PollInterval, StatCollection, RediscoveryInterval)
  VALUES (@NodeID, @VolumeIndex, @VolumeTypeID, @VolumeType, @VolumeTypeIcon, @VolumeDescription, @Caption, @FullName, @Status, @NextPoll, @NextRediscovery, @PollInterval, @StatCollection, @RediscoveryInterval)
  SELECT CAST(SCOPE_IDENTITY() AS INT)
END"))
            {
                command.Parameters.AddWithValue("@NodeID", volume.NodeID);
                command.Parameters.AddWithValue("@VolumeIndex", volume.VolumeIndex);
                command.Parameters.AddWithValue("@VolumeTypeID", (int)volume.VolumeTypeID);
                // Nullable text fields become DBNull.Value, because a parameter holding null has
                // no value; the cast to object lets ?? combine a string with DBNull.
                command.Parameters.AddWithValue("@VolumeType", (object)volume.VolumeType ?? DBNull.Value);
                command.Parameters.AddWithValue("@VolumeTypeIcon", (object)volume.VolumeTypeIcon ?? DBNull.Value);
                command.Parameters.AddWithValue("@VolumeDescription", (object)volume.VolumeDescription ?? DBNull.Value);
                command.Parameters.AddWithValue("@Caption", (object)volume.Caption ?? DBNull.Value);
                command.Parameters.AddWithValue("@FullName", (object)volume.FullName ?? DBNull.Value);
                // The remaining fields are passed as they are, with the SQL type inferred from
                // each .NET value.
                command.Parameters.AddWithValue("@Status", volume.Status);
                command.Parameters.AddWithValue("@NextPoll", volume.NextPoll);
                command.Parameters.AddWithValue("@NextRediscovery", volume.NextRediscovery);
                command.Parameters.AddWithValue("@PollInterval", volume.PollInterval);
                command.Parameters.AddWithValue("@StatCollection", volume.StatCollection);
                command.Parameters.AddWithValue("@RediscoveryInterval", volume.RediscoveryInterval);
                // The scalar is stored in volume.ID even when it is -1, so the Volume and the
                // return value always agree.
                volume.ID = Convert.ToInt32(SqlHelper.ExecuteScalar(command));
            }

            // Logged for both outcomes; an id of -1 in this line marks a duplicate index.
            log.DebugFormat("Inserted volume {0} of node {1}: {2}", volume.VolumeIndex, volume.NodeID, volume.ID);
            return volume.ID;
        }

        public static Volumes GetNodeVolumes(int nodeId)
        {
            var volumes = new Volumes();
            // Only these nine columns are read, so NextPoll, the intervals and VolumeTypeIcon keep
            // the Volume defaults.
            using (SqlCommand command = SqlHelper.GetTextCommand("SELECT VolumeID, NodeID, VolumeIndex, VolumeTypeID, VolumeType, VolumeDescription, Caption, FullName, Status FROM Volumes WHERE NodeID = @NodeID"))
            {
                command.Parameters.AddWithValue("@NodeID", nodeId);
                using (IDataReader reader = SqlHelper.ExecuteReader(command))
                {
                    while (reader.Read())
                    {
                        volumes.Add(new Volume
                        {
                            ID = DatabaseFunctions.GetInt32(reader, "VolumeID"),
                            NodeID = DatabaseFunctions.GetInt32(reader, "NodeID"),
                            VolumeIndex = DatabaseFunctions.GetInt32(reader, "VolumeIndex"),
                            VolumeTypeID = (VolumeType)DatabaseFunctions.GetInt32(reader, "VolumeTypeID"),
                            VolumeType = DatabaseFunctions.GetString(reader, "VolumeType"),
                            VolumeDescription = DatabaseFunctions.GetString(reader, "VolumeDescription"),
                            Caption = DatabaseFunctions.GetString(reader, "Caption"),
                            FullName = DatabaseFunctions.GetString(reader, "FullName"),
                            Status = DatabaseFunctions.GetInt32(reader, "Status")
                        });
                    }
                }
            }
            return volumes;
        }

        /// <summary>
        /// Deletes the volume with its pollers.
        /// </summary>
        public static void DeleteVolume(Volume volume)
        {
            // Both deletes run in one batch, the 'V' pollers first. Only volume.ID is used, so the
            // other Volume fields may be empty.
            using (SqlCommand command = SqlHelper.GetTextCommand(@"DELETE FROM Pollers WHERE NetObjectType = 'V' AND NetObjectID = @VolumeID
DELETE FROM Volumes WHERE VolumeID = @VolumeID"))
            {
                command.Parameters.AddWithValue("@VolumeID", volume.ID);
                SqlHelper.ExecuteNonQuery(command);
            }
        }

        /// <summary>
        /// Counts volumes across all nodes, which is 0 for an empty table.
        /// </summary>
        public static int GetVolumeCount()
        {
            using (SqlCommand command = SqlHelper.GetTextCommand("SELECT COUNT(*) FROM Volumes"))
            {
                return Convert.ToInt32(SqlHelper.ExecuteScalar(command));
            }
        }
    }
}
