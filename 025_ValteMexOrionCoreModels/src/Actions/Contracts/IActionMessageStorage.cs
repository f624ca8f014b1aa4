/*
 * Adds a note to an account, optionally through a caller's SQL connection.
 */
using System.Data.SqlClient;

namespace ValteMex.Orion.Core.Models.Actions.Contracts
{
	public interface IActionMessageStorage
	{
		void AddNote(string accountId, string message, SqlConnection conn = null);
	}
}
