/*
 * Each WriteEvent overload fills some of the node and net object columns and passes the rest to
 * Insert as null. Insert turns those nulls into SQL NULL, builds a single parameterized INSERT
 * through SqlHelper, stamps the time, and stores every event as unacknowledged.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ValteMex.Orion.Common;

namespace ValteMex.Orion.Core.Common
{
    /// <summary>
    /// Writes a row to the Orion event log (table Events).
    /// </summary>
    public static class BusinessLayerOrionEvent
    {
        public static void WriteEvent(string eventMessage, int eventType)
        {
            Insert(eventMessage, eventType, null, null, null, null);
        }

        public static void WriteEvent(string eventMessage, int eventType, int nodeID, int netObjectId)
        {
            Insert(eventMessage, eventType, nodeID, netObjectId, null, null);
        }

        public static void WriteEvent(string eventMessage, int eventType, int nodeID, int netObjectId, string netObjectType)
        {
            Insert(eventMessage, eventType, nodeID, netObjectId, netObjectType, null);
        }

        /// <summary>
        /// Unlike the other node overloads, this one identifies the net object by a type and value
        /// string instead of by an ID.
        /// </summary>
        public static void WriteEvent(string eventMessage, int eventType, int nodeID, string netObjectType, string netObjectValue)
        {
            Insert(eventMessage, eventType, nodeID, null, netObjectType, netObjectValue);
        }

        private static void Insert(string message, int eventType, int? nodeID, int? netObjectId, string netObjectType, string netObjectValue)
        {
            using (SqlCommand cmd = SqlHelper.GetTextCommand(@"INSERT INTO Events (EventTime, NetworkNode, NetObjectID, NetObjectType, NetObjectValue, EventType, Message, Acknowledged)
VALUES (@eventTime, @nodeId, @netObjectId, @netObjectType, @netObjectValue, @eventType, @message, 0)"))
            {
                // DateTime.Now records the local time of the machine running this code, not UTC.
                cmd.Parameters.Add("@eventTime", SqlDbType.DateTime).Value = DateTime.Now;
                // Boxing the nullable first lets ?? replace a missing value with DBNull, because a
                // plain null value would leave the parameter unsent rather than sending NULL.
                cmd.Parameters.Add("@nodeId", SqlDbType.Int).Value = (object)nodeID ?? DBNull.Value;
                cmd.Parameters.Add("@netObjectId", SqlDbType.Int).Value = (object)netObjectId ?? DBNull.Value;
                cmd.Parameters.Add("@netObjectType", SqlDbType.NVarChar).Value = (object)netObjectType ?? DBNull.Value;
                cmd.Parameters.Add("@netObjectValue", SqlDbType.NVarChar).Value = (object)netObjectValue ?? DBNull.Value;
                cmd.Parameters.Add("@eventType", SqlDbType.Int).Value = eventType;
                cmd.Parameters.Add("@message", SqlDbType.NVarChar).Value = message;
                SqlHelper.ExecuteNonQuery(cmd);
            }
        }
    }
}
