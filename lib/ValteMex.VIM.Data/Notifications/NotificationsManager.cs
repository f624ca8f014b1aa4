/*
 * Keeps a single notification row per platform under a fixed id and rewrites its title with the
 * latest count.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ValteMex.Orion.Common;
using ValteMex.VIM.Common;

namespace ValteMex.VIM.Data.Notifications
{
    /// <summary>
    /// Keeps one unacknowledged notification per platform (table NotificationItems) telling how many new hosts discovery found.
    /// </summary>
    public class NotificationsManager : INotificationsManager
    {
        private static readonly Guid VMwareNodesFoundId = new Guid("4f6a2c1e-8b0d-4e1a-9c55-1f0e7b3a2d01");
        private static readonly Guid HyperVNodesFoundId = new Guid("4f6a2c1e-8b0d-4e1a-9c55-1f0e7b3a2d02");

        public void UpdateNewNodesFoundNotification(int count, VirtualizationPlatform platform)
        {
            // Every platform other than HyperV, VMware included, uses the VMware id and wording.
            Guid id = platform == VirtualizationPlatform.HyperV ? HyperVNodesFoundId : VMwareNodesFoundId;
            // For example, count 3 with HyperV gives the title 3 new Hyper-V hosts were found.
            string title = string.Format("{0} new {1} hosts were found", count, platform == VirtualizationPlatform.HyperV ? "Hyper-V" : "VMware");

            // The batch first updates the row, resetting CreatedAt and clearing AcknowledgedAt so
            // that an acknowledged notice shows again; only when no row was updated does it insert
            // one.
            using (SqlCommand cmd = SqlHelper.GetTextCommand(
                @"UPDATE NotificationItems SET Title = @title, CreatedAt = GETUTCDATE(), AcknowledgedAt = NULL WHERE NotificationID = @id;
                  IF @@ROWCOUNT = 0
                      INSERT INTO NotificationItems (NotificationID, Title, CreatedAt) VALUES (@id, @title, GETUTCDATE())"))
            {
                cmd.Parameters.Add("@id", SqlDbType.UniqueIdentifier).Value = id;
                cmd.Parameters.Add("@title", SqlDbType.NVarChar).Value = title;
                SqlHelper.ExecuteNonQuery(cmd);
            }
        }
    }
}
