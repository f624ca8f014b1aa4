using System.Collections.Generic;
using System.Data.SqlClient;

using ValteMex.Orion.Core.Common;

namespace ValteMex.ConfigurationWizard.Common.DAL
{
	/// <summary>
	/// Resource Properties Data Access Layer
	/// </summary>
	public class ResourcePropertiesDAL
    {
        /// <summary>
        /// Database connection
        /// </summary>
        private readonly ISqlHelper sqlHelper;

        /// <summary>
        /// Loads in the specified ISqlHelper
        /// </summary>
        /// <param name="sqlHelper">Database Connection</param>
        public ResourcePropertiesDAL(ISqlHelper sqlHelper)
        {
            this.sqlHelper = sqlHelper;
        }

        /// <summary>
        /// Writes or Inserts Resources Parameters to the database/installation
        /// </summary>
        /// <param name="resourceProperties">Collection of Resource Properties</param>
		public void InsertResourceProperties(IEnumerable<ResourceProperty> resourceProperties)
		{
			string cmdText = @"
INSERT INTO ResourceProperties ([ResourceID],[PropertyName],[PropertyValue]) 
VALUES (@ResourceID,@PropertyName,@PropertyValue)";

			using (SqlCommand cmd = this.sqlHelper.GetTextCommand(cmdText))
			{
				// Rows are inserted one by one with no identity read back, and the referenced
				// ResourceId must already exist, so resources are written first.
				foreach (ResourceProperty resourceProperty in resourceProperties)
				{
					cmd.Parameters.Clear();
					cmd.Parameters.AddWithValueEx("@ResourceID", resourceProperty.ResourceId);
					cmd.Parameters.AddWithValueEx("@PropertyName", resourceProperty.PropertyName);
					cmd.Parameters.AddWithValueEx("@PropertyValue", resourceProperty.PropertyValue);

					this.sqlHelper.ExecuteNonQuery(cmd);
				}
			}
		}
	}
}
