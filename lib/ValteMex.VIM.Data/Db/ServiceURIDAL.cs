/*
 * Loads every row of VIM_ServiceURIs as ServiceURI objects in ascending ID order.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ValteMex.Orion.Common;
using ValteMex.VIM.Common.Models;

namespace ValteMex.VIM.Data.Db
{
    /// <summary>
    /// The URI templates of the VMware web service (table VIM_ServiceURIs).
    /// </summary>
    public class ServiceURIDAL : IServiceURIDAL
    {
        public IEnumerable<ServiceURI> GetVMServiceURIs()
        {
            var uris = new List<ServiceURI>();
            using (SqlCommand cmd = SqlHelper.GetTextCommand("SELECT ID, URI FROM VIM_ServiceURIs ORDER BY ID"))
            using (IDataReader reader = SqlHelper.ExecuteReader(cmd))
            {
                // All rows are copied into the list before the reader and command are disposed, so
                // the caller gets a finished list, which is empty when the table has no rows.
                while (reader.Read())
                {
                    uris.Add(new ServiceURI { Id = DatabaseFunctions.GetLong(reader, "ID"), URI = DatabaseFunctions.GetString(reader, "URI") });
                }
            }
            return uris;
        }
    }
}
