/*
 * Copies rows of the Resources table into Resource objects and inserts Resource objects back, with
 * the database assigning each new ResourceID. Inserts reuse one command, rebind its parameters for
 * each element, and write the generated id into that element.
 */
using System.Collections.Generic;
using System.Data.SqlClient;

using ValteMex.Orion.Core.Common;

namespace ValteMex.ConfigurationWizard.Common.DAL
{
	/// <summary>
	/// Resources Data Access Layer
	/// </summary>
	public class ResourcesDAL
    {
        /// <summary>
        /// Database connection
        /// </summary>
        private readonly ISqlHelper sqlHelper;

        /// <summary>
        /// Loads in the specified ISqlHelper
        /// </summary>
        /// <param name="sqlHelper">Database Connection</param>
        public ResourcesDAL(ISqlHelper sqlHelper)
        {
            // No null check is made; a null helper is stored as is and fails only when a method
            // first uses it.
            this.sqlHelper = sqlHelper;
        }

        /// <summary>
        /// Gets Resources from the database
        /// </summary>
        /// <returns>List of Resources</returns>
		public List<Resource> GetResources()
		{
			List<Resource> resources = new List<Resource>();
			using (SqlCommand cmd = this.sqlHelper.GetTextCommand(@"
SELECT [ResourceID],[ViewID],[ViewColumn],[Position],[ResourceName],[ResourceFile],[ResourceTitle],[ResourceSubTitle] FROM Resources"))
			{
				using (var reader = this.sqlHelper.ExecuteReader(cmd))
				{
					while (reader.Read())
					{
						// ViewID, ViewColumn and Position may be NULL, so each is checked against
						// DBNull first because the typed getters cannot read NULL. ViewColumn and
						// Position are read as 16-bit values.
						var resource = new Resource
						{
							ResourceId = reader.GetInt32(0),
							ViewId = reader[1] == System.DBNull.Value ? (int?) null : reader.GetInt32(1),
							ViewColumn = reader[2] == System.DBNull.Value ? (short?) null : reader.GetInt16(2),
							Position = reader[3] == System.DBNull.Value ? (short?) null : reader.GetInt16(3),
							ResourceName = reader[4] as string,
							ResourceFile = reader[5] as string,
							ResourceTitle = reader[6] as string,
							ResourceSubTitle = reader[7] as string
						};

						resources.Add(resource);
					}
				}
			}

			return resources;
		}

        /// <summary>
        /// Writes or Inserts Resources to an installation 
        /// </summary>
        /// <param name="resources">Collection of Resources</param>
		public void InsertResources(IEnumerable<Resource> resources)
		{
			string cmdText = @"
INSERT INTO Resources ([ViewID],[ViewColumn],[Position],[ResourceName],[ResourceFile],[ResourceTitle],[ResourceSubTitle]) 
VALUES (@ViewID,@ViewColumn,@Position,@ResourceName,@ResourceFile,@ResourceTitle,@ResourceSubTitle)
SELECT CAST(SCOPE_IDENTITY() AS INT)";

			using (SqlCommand cmd = this.sqlHelper.GetTextCommand(cmdText))
			{
				// Each element executes separately. An empty sequence sends nothing, and elements
				// inserted before a failing one stay inserted.
				foreach (Resource resource in resources)
				{
					// The command is reused, so clearing keeps each pass from adding a second set
					// of parameters with the same names.
					cmd.Parameters.Clear();
					cmd.Parameters.AddWithValueEx("@ViewID", resource.ViewId);
					// The nullable shorts are widened to nullable ints before binding, and null
					// stays null.
					cmd.Parameters.AddWithValueEx("@ViewColumn", resource.ViewColumn.HasValue ? (int?) resource.ViewColumn : null);
					cmd.Parameters.AddWithValueEx("@Position", resource.Position.HasValue ? (int?)resource.Position : null);
					cmd.Parameters.AddWithValueEx("@ResourceName", resource.ResourceName);
					cmd.Parameters.AddWithValueEx("@ResourceFile", resource.ResourceFile);
					cmd.Parameters.AddWithValueEx("@ResourceTitle", resource.ResourceTitle);
					cmd.Parameters.AddWithValueEx("@ResourceSubTitle", resource.ResourceSubTitle);

					// The batch ends with SELECT CAST(SCOPE_IDENTITY() AS INT), so the scalar is a
					// boxed int and the direct unboxing cast works. The new id overwrites
					// ResourceId on the caller's object.
					resource.ResourceId = (int) this.sqlHelper.ExecuteScalar(cmd);
				}
			}
		}
	}
}
