/*
 * Supplies the database connection string from the "ConnectionString" appSetting and caches the
 * first non-empty value in a static field shared by all instances. While the setting is missing or
 * empty, each access reads it again and throws ApplicationException.
 */
using System;
using System.Configuration;
using ValteMex.Data;

namespace ValteMex.JobEngine
{
    internal class ConnectionStringProvider : IConnectionStringProvider
    {
        private static string connectionString = string.Empty;

        public string ConnectionString
        {
            get
            {
                if (string.IsNullOrEmpty(connectionString))
                {
                    connectionString = ConfigurationManager.AppSettings["ConnectionString"];
                }
                if (string.IsNullOrEmpty(connectionString))
                {
                    throw new ApplicationException("Connection string is invalid");
                }
                return connectionString;
            }
        }
    }
}
