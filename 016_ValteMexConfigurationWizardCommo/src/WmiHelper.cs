/*
 * Derives host names and SQL Server Windows service names from "host\instance" strings by
 * splitting at the first backslash; no WMI query is made here.
 */
using System;
using System.Collections.Generic;

namespace ValteMex.ConfigurationWizard.Common
{
    public static class WmiHelper
    {
        public static string GetServerHostname(string databaseInstance)
        {

            // "(local)\SQLEXPRESS" gives "localhost" and "DBHOST\X" gives "dbhost". A string
            // without a backslash comes back unchanged, neither lowercased nor mapped.
            int pz = databaseInstance.IndexOf("\\");
            return (pz != -1 ) ? 
                        databaseInstance.Substring(0, pz).ToLower().Replace("(local)", "localhost")
                        : databaseInstance;
        }

        public static List<string> GetSqlServerServiceNames(string databaseInstance)
        {
            var instanceName = string.Empty;
            int pz = databaseInstance.IndexOf("\\");
            if (pz != -1 && databaseInstance.Length > pz)
            {
                instanceName = databaseInstance.Substring(pz + 1);
            }

            var res = new List<string>();
            // "HOST\SQLEXPRESS" gives MSSQL$SQLEXPRESS, while "HOST" or "HOST\" gives MSSQLSERVER,
            // the default instance's service name.
            if (instanceName != string.Empty)
            {
                res.Add(string.Format("MSSQL${0}", instanceName));
            }
            else
            {
                res.Add("MSSQLSERVER");
            }

            return res;
        }

        public static string GetSqlServerInstanceName(string serverName)
        {
            var instanceName = string.Empty;
            int pz = serverName.IndexOf("\\");
            if (pz != -1 && serverName.Length > pz)
            {
                instanceName = serverName.Substring(pz + 1);
            }

            return instanceName;
        }

    }
}
