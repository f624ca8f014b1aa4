using System.Collections.Generic;
using System.Data.SqlClient;

using ValteMex.Orion.Core.Common;

namespace ValteMex.ConfigurationWizard.Common.DAL
{
	/// <summary>
	/// Web Settings Data Access Layer
	/// </summary>
	public class WebSettingsDAL
    {
        /// <summary>
        /// Database connection
        /// </summary>
        private readonly ISqlHelper sqlHelper;

        /// <summary>
        /// Loads in the specified ISqlHelper
        /// </summary>
        /// <param name="sqlHelper">Database Connection</param>
        public WebSettingsDAL(ISqlHelper sqlHelper)
        {
            this.sqlHelper = sqlHelper;
        }

        /// <summary>
        /// Gets Web Settings from database
        /// </summary>
        /// <returns>List of Web Settings</returns>
		public List<WebSetting> GetWebSettings()
		{
			List<WebSetting> webSettings = new List<WebSetting>();
			using (SqlCommand cmd = this.sqlHelper.GetTextCommand(@"SELECT SettingName, SettingValue FROM WebSettings"))
			{
				using (var reader = this.sqlHelper.ExecuteReader(cmd))
				{
					while (reader.Read())
					{
						// SettingName is read with GetString and throws on NULL; SettingValue may
						// be NULL and becomes null.
						var webSetting = new WebSetting { SettingName = reader.GetString(0), SettingValue = reader[1] as string };

						webSettings.Add(webSetting);
					}
				}
			}

			return webSettings;
		}

        /// <summary>
        /// Insert or Write Web Settings to Database
        /// </summary>
        /// <param name="settings">Collection of Web Settings</param>
		public void InsertWebSettings(IEnumerable<WebSetting> settings)
		{
			string cmdText = @"INSERT INTO WebSettings (SettingName, SettingValue) VALUES (@name, @value)";
			using (SqlCommand cmd = this.sqlHelper.GetTextCommand(cmdText))
			{
				// Each setting is a plain insert; a name that already exists is not updated, and
				// any key constraint on the table decides what happens.
				foreach (WebSetting webSetting in settings)
				{
					cmd.Parameters.Clear();
					cmd.Parameters.AddWithValueEx("@name", webSetting.SettingName);
					cmd.Parameters.AddWithValueEx("@value", webSetting.SettingValue);

					this.sqlHelper.ExecuteNonQuery(cmd);
				}
			}
		}
	}
}
