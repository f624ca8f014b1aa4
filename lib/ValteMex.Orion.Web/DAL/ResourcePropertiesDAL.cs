using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ValteMex.Orion.Common;

namespace ValteMex.Orion.Web.DAL
{
    /// <summary>
    /// The properties of resources, rows of table ResourceProperties.
    /// </summary>
    public static class ResourcePropertiesDAL
    {
        /// <summary>
        /// The properties of each resource of the view, by resource ID; resources without
        /// properties are not in it.
        /// </summary>
        public static Dictionary<int, ResourcePropertyCollection> GetResourceProperties(int viewId)
        {
            // Resources of the view that have no property rows get no entry, so callers must
            // expect a missing key, not an empty collection.
            var properties = new Dictionary<int, ResourcePropertyCollection>();
            // The join keeps only properties of the view's resources. The rows are not ordered, so
            // a resource's properties may arrive spread across the result.
            using (SqlCommand command = SqlHelper.GetTextCommand(@"SELECT p.ResourceID, p.PropertyName, p.PropertyValue FROM ResourceProperties p
INNER JOIN Resources r ON r.ResourceID = p.ResourceID WHERE r.ViewID = @ViewID"))
            {
                command.Parameters.AddWithValue("@ViewID", viewId);
                using (IDataReader reader = SqlHelper.ExecuteReader(command))
                {
                    while (reader.Read())
                    {
                        int resourceId = reader.GetInt32(0);
                        ResourcePropertyCollection collection;
                        // The first row of a resource creates its collection, and later rows of
                        // that resource add to it.
                        if (!properties.TryGetValue(resourceId, out collection))
                        {
                            collection = new ResourcePropertyCollection();
                            properties.Add(resourceId, collection);
                        }
                        // A NULL value is stored as null. Any other column type is turned into
                        // text with ToString.
                        collection[reader.GetString(1)] = reader.IsDBNull(2) ? null : reader.GetValue(2).ToString();
                    }
                }
            }
            return properties;
        }

        /// <summary>
        /// Always inserts a new row and never replaces an existing property of the same name.
        /// </summary>
        public static void AddProperty(int resourceID, string propertyName, string propertyValue)
        {
            using (SqlCommand command = SqlHelper.GetTextCommand("INSERT INTO ResourceProperties (ResourceID, PropertyName, PropertyValue) VALUES (@ResourceID, @PropertyName, @PropertyValue)"))
            {
                command.Parameters.AddWithValue("@ResourceID", resourceID);
                command.Parameters.AddWithValue("@PropertyName", propertyName);
                // A null parameter value would count as not supplied, so null is sent as DBNull to
                // store NULL.
                command.Parameters.AddWithValue("@PropertyValue", (object)propertyValue ?? System.DBNull.Value);
                SqlHelper.ExecuteNonQuery(command);
            }
        }
    }
}
