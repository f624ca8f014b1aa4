/*
 * Copies the Views table into View objects and inserts View objects back, with the database
 * assigning each ViewID. Reads map the 22 selected columns by position, so the SELECT list and the
 * reader indexes must change together. Inserts reuse one command, rebind its parameters for each
 * element, and store each generated id on its object.
 */
using System.Collections.Generic;
using System.Data.SqlClient;

using ValteMex.Orion.Core.Common;

namespace ValteMex.ConfigurationWizard.Common.DAL
{
	/// <summary>
	/// Data Access Layer for Views
	/// </summary>
	public class ViewsDAL
    {
        /// <summary>
        /// Database connection
        /// </summary>
        private readonly ISqlHelper sqlHelper;

        /// <summary>
        /// Loads in the specified ISqlHelper
        /// </summary>
        /// <param name="sqlHelper">Database Connection</param>
        public ViewsDAL(ISqlHelper sqlHelper)
        {
            // A null helper is accepted here and fails only at the first query.
            this.sqlHelper = sqlHelper;
        }

        /// <summary>
        /// Get Views from database
        /// </summary>
        /// <returns>List of Views</returns>
		public List<View> GetViews()
		{
			List<View> views = new List<View>();
			using (SqlCommand cmd = this.sqlHelper.GetTextCommand(@"
SELECT [ViewID],[ViewKey],[ViewTitle],[ViewType],[Columns],[Column1Width],[Column2Width],[Column3Width],[Column4Width],[Column5Width]
      ,[Column6Width],[System],[Customizable],[LimitationID],[ViewGroup],[ViewIcon],[ViewGroupPosition],[ViewGroupName],[NOCView],[NOCViewRotationInterval]
      ,[DefaultHomePage],[DefaultHomePagePriority] FROM Views"))
			{
				using (var reader = this.sqlHelper.ExecuteReader(cmd))
				{
					while (reader.Read())
					{
						// An "as" cast gives null both for a database NULL and for any value whose
						// boxed type is not exactly the target. Columns must therefore come back
						// as a 16-bit value, and the widths and ids as 32-bit ints, or they are
						// silently dropped. NOCView, DefaultHomePage and DefaultHomePagePriority
						// use typed getters, so those columns must be non-null.
						var view = new View
						{
							ViewId = reader.GetInt32(0),
							ViewKey = reader[1] as string,
							ViewTitle = reader[2] as string,
							ViewType = reader[3] as string,
							Columns = reader[4] as short?,
							Column1Width = reader[5] as int?,
							Column2Width = reader[6] as int?,
							Column3Width = reader[7] as int?,
							Column4Width = reader[8] as int?,
							Column5Width = reader[9] as int?,
							Column6Width = reader[10] as int?,
							System = reader[11] as string,
							Customizable = reader[12] as string,
							LimitationId = reader[13] as int?,
							ViewGroup = reader[14] as int?,
							ViewIcon = reader[15] as string,
							ViewGroupPosition = reader[16] as int?,
							ViewGroupName = reader[17] as string,
							NocView = reader.GetBoolean(18),
							NocViewRotationInterval = reader[19] as int?,
							DefaultHomePage = reader.GetBoolean(20),
							DefaultHomePagePriority = reader.GetInt32(21)
						};

						views.Add(view);
					}
				}
			}

			return views;
		}

        /// <summary>
        /// Write or Insert Views to the database
        /// </summary>
        /// <param name="views">Collection of Views</param>
		public void InsertViews(IEnumerable<View> views)
		{
			string cmdText = @"
INSERT INTO Views ([ViewKey],[ViewTitle],[ViewType],[Columns],[Column1Width],[Column2Width],[Column3Width],[Column4Width],[Column5Width]
      ,[Column6Width],[System],[Customizable],[LimitationID],[ViewGroup],[ViewIcon],[ViewGroupPosition],[ViewGroupName],[NOCView],[NOCViewRotationInterval]
      ,[DefaultHomePage],[DefaultHomePagePriority]) 
VALUES (@ViewKey,@ViewTitle,@ViewType,@Columns,@Column1Width,@Column2Width,@Column3Width,@Column4Width,@Column5Width
      ,@Column6Width,@System,@Customizable,@LimitationID,@ViewGroup,@ViewIcon,@ViewGroupPosition,@ViewGroupName,@NOCView,@NOCViewRotationInterval
      ,@DefaultHomePage,@DefaultHomePagePriority)
SELECT CAST(SCOPE_IDENTITY() AS INT)";

			using (SqlCommand cmd = this.sqlHelper.GetTextCommand(cmdText))
			{
				// An empty sequence executes nothing, and views inserted before a failing one stay
				// inserted.
				foreach (View view in views)
				{
					// The command is reused, so clearing keeps each pass from adding duplicate
					// parameter names.
					cmd.Parameters.Clear();
					cmd.Parameters.AddWithValueEx("@ViewKey", view.ViewKey);
					cmd.Parameters.AddWithValueEx("@ViewTitle", view.ViewTitle);
					cmd.Parameters.AddWithValueEx("@ViewType", view.ViewType);
					// The nullable short is widened to a nullable int, and null stays null.
					cmd.Parameters.AddWithValueEx("@Columns", view.Columns.HasValue ? (int?) view.Columns : null);
					cmd.Parameters.AddWithValueEx("@Column1Width", view.Column1Width);
					cmd.Parameters.AddWithValueEx("@Column2Width", view.Column2Width);
					cmd.Parameters.AddWithValueEx("@Column3Width", view.Column3Width);
					cmd.Parameters.AddWithValueEx("@Column4Width", view.Column4Width);
					cmd.Parameters.AddWithValueEx("@Column5Width", view.Column5Width);
					cmd.Parameters.AddWithValueEx("@Column6Width", view.Column6Width);
					cmd.Parameters.AddWithValueEx("@System", view.System);
					cmd.Parameters.AddWithValueEx("@Customizable", view.Customizable);
					cmd.Parameters.AddWithValueEx("@LimitationID", view.LimitationId);
					cmd.Parameters.AddWithValueEx("@ViewGroup", view.ViewGroup);
					cmd.Parameters.AddWithValueEx("@ViewIcon", view.ViewIcon);
					cmd.Parameters.AddWithValueEx("@ViewGroupPosition", view.ViewGroupPosition);
					cmd.Parameters.AddWithValueEx("@ViewGroupName", view.ViewGroupName);
					cmd.Parameters.AddWithValue("@NOCView", view.NocView);
					cmd.Parameters.AddWithValueEx("@NOCViewRotationInterval", view.NocViewRotationInterval);
					cmd.Parameters.AddWithValue("@DefaultHomePage", view.DefaultHomePage);
					cmd.Parameters.AddWithValueEx("@DefaultHomePagePriority", view.DefaultHomePagePriority);

					// The batch's final SELECT casts SCOPE_IDENTITY to INT, so the scalar is a
					// boxed int and the unboxing cast succeeds. The new id replaces ViewId on the
					// caller's object.
					view.ViewId = (int) this.sqlHelper.ExecuteScalar(cmd);
				}
			}
		}
	}
}
