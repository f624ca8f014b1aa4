/*
 * Read-only queries used when importing discovery results. It maps each profile to its engine and
 * lists the indexes of polled volumes on a node. It also builds string group keys for discovered
 * nodes and volumes that already exist as managed objects on a given engine. Node keys take the
 * form "engineId_address" and volume keys "engineId_address_volumeIndex", with the address text
 * trimmed. Each method opens its own command and reader and returns a fresh collection.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ValteMex.Orion.Common;

namespace ValteMex.Orion.Core.DiscoveryPlugin.DAL
{
    public class ImportDAL
    {
        public Dictionary<int, int> GetEngineIDsForProfiles()
        {
            // Reads every profile with no filter; the map is keyed by profile id with the engine
            // id as value.
            const string query =  @"SELECT [ProfileID] ,[EngineID] FROM [dbo].[DiscoveryProfiles]";

            var result = new Dictionary<int, int>();

            using (var command = SqlHelper.GetTextCommand(query))
            {
                using (var r = SqlHelper.ExecuteReader(command))
                {
                    while (r.Read())
                    {
                        // Dictionary.Add throws ArgumentException if the same ProfileID is
                        // returned twice.
                        result.Add(r.GetInt32(0), r.GetInt32(1));
                    }
                }
            }

            return result;
        }

        public List<int> GetManagedVolumesIndexes(int nodeId)
        {
            // Only volumes joined to a poller whose NetObjectType is 'V' count; without DISTINCT,
            // a volume with several such pollers yields its index several times.
            const string query = @"SELECT [V].[VolumeIndex]
  FROM [dbo].[Pollers] [P]
  INNER JOIN [dbo].[Volumes] [V] 
  ON 
    [V].[VolumeID] = [P].[NetObjectID] 
    AND [P].[NetObjectType] = 'V'	
  WHERE [V].[NodeId] = @nodeId";
            var result = new List<int>();

            using (var command = SqlHelper.GetTextCommand(query))
            {
                command.Parameters.AddWithValue("nodeId", nodeId);
                using (var r = SqlHelper.ExecuteReader(command))
                {
                    while (r.Read())
                    {
                        result.Add(r.GetInt32(0));
                    }
                }
            }

            return result;
        }

        public List<string> GetManagedNodesGroupKeys(int profileId, int engineId)
        {
            // Discovered and managed nodes are matched by exact IP text on the given engine, and
            // discovered nodes marked as ignored are excluded.
            const string query = @"SELECT DISTINCT N.IP_Address
FROM DiscoveredNodes AS DN 
INNER JOIN Nodes AS N ON N.IP_Address = DN.IPAddress 
WHERE DN.ProfileID = @ProfileID
AND N.EngineID = @EngineID
AND DN.IgnoredNodeID IS NULL";
            var result = new List<string>();

            using (var command = SqlHelper.GetTextCommand(query))
            {
                command.Parameters.AddWithValue("ProfileID", profileId);
                command.Parameters.AddWithValue("EngineID", engineId);
                using (var r = SqlHelper.ExecuteReader(command))
                {
                    while (r.Read())
                    {
                        // For engine 2 and an address whose trimmed text is A, the key is "2_A";
                        // Trim strips padding stored with the address.
                        result.Add(string.Format("{0}_{1}", engineId, r.GetString(0).Trim()));
                    }
                }
            }

            return result;
        }

        public List<string> GetManagedVolumesGroupKeys(int profileId, int engineId)
        {
            // A volume matches only when both its index and its owning node agree, and ignored
            // discovered volumes are skipped.
            const string query = @"SELECT DISTINCT N.IP_Address, V.VolumeIndex 
FROM DiscoveredVolumes AS DV 
INNER JOIN DiscoveredNodes AS DN ON DV.DiscoveredNodeID = DN.NodeID
INNER JOIN Nodes AS N ON N.IP_Address = DN.IPAddress 
INNER JOIN Volumes AS V ON DV.VolumeIndex = V.VolumeIndex AND V.NodeId = N.NodeID
WHERE DN.ProfileID = @ProfileID AND N.EngineID = @EngineID AND DV.IgnoredVolumeID IS NULL";
            var result = new List<string>();

            using (var command = SqlHelper.GetTextCommand(query))
            {
                command.Parameters.AddWithValue("ProfileID", profileId);
                command.Parameters.AddWithValue("EngineID", engineId);
                using (var r = SqlHelper.ExecuteReader(command))
                {
                    while (r.Read())
                    {
                        // For engine 2, address A and volume index 7, the key is "2_A_7".
                        result.Add(string.Format("{0}_{1}_{2}", engineId, r.GetString(0).Trim(), r.GetInt32(1)));
                    }
                }
            }

            return result;
        }
    }
}
