/*
 * Looks up an engine's server name and business layer port in the Engines table and returns them
 * as an EngineSocket, with the port turned into a string. When no row matches, an EngineSocket
 * whose Host and Port are both null comes back instead of an exception.
 */
using System.Data;
using System.Data.SqlClient;
using ValteMex.Logging;
using ValteMex.Orion.Common;

namespace ValteMex.VIM.Common.EngineSockets
{
	internal class EngineSocket
	{
		public string Host { get; set; }

		public string Port { get; set; }
	}

	internal class EngineSocketsDal: IEngineSocketsDal
	{
		private static readonly Log Log = new Log();

		public EngineSocket GetEngineSocket(int engineId)
		{
			// Matches the engine's own row or an active hot-standby row whose ServerType contains
			// that engine's server name; ordering by ServerType and taking the top row picks one
			// when both match.
			using (SqlCommand cmd = SqlHelper.GetTextCommand(@"
                select Top 1 ServerName, BusinessLayerPort 
                from dbo.Engines 
                where EngineId = @engineId or 
                        (ServerType like '%Hot-Standby%Active%' and ServerType like '%' + (select ServerName from dbo.Engines where EngineId = @engineId ) + '%') 
                order by servertype "))
			{
				cmd.Parameters.Add("@engineId", SqlDbType.Int).Value = engineId;

				using (IDataReader reader = SqlHelper.ExecuteReader(cmd))
				{
					if (reader.Read())
					{
						var res = new EngineSocket
						{
							Host = DatabaseFunctions.GetString(reader, "ServerName"),
							Port = DatabaseFunctions.GetInt32(reader, "BusinessLayerPort").ToString()
						};

						Log.Debug($"Reading params from the database: host = {res.Host} port = {res.Port}");
						return res;
					}

					return new EngineSocket();
				}
			}
		}
	}
}
