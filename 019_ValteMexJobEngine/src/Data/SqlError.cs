using System;
using System.Data.SqlClient;
using ValteMex.Logging;

namespace ValteMex.JobEngine.Data
{
	internal static class SqlError
    {
        #region Internal Static [Methods]

        /// <summary>
        /// Handles Exception, such as trippin on database server connection and creating new instances of respective Exceptions
        /// </summary>
        /// <param name="e">SqlException</param>
        internal static void HandleSqlException(SqlException e)
        {
            // Only these error numbers are turned into DatabaseServerConnectionException. Any
            // other number returns normally, so the caller decides what to do with the original
            // exception.
            switch (e.Number)
            {
                case 2:
                case 53:
                case 223:
                case 10054:
                    /* Exceptions cousing live cycle recycling - rethrow */
                    throw new DatabaseServerConnectionException("The newConnection with the database server is broken", e);
            }
        }

        #endregion
    }
}
