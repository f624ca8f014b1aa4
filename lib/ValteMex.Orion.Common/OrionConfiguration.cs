using System;
using System.IO;
using Microsoft.Win32;
using ValteMex.Logging;

namespace ValteMex.Orion.Common
{
    /// <summary>
    /// Install settings of the core product: values of HKLM\SOFTWARE\ValteMex\Orion\Core and the
    /// database connection string kept in SWNetPerfMon.DB in the install folder.
    /// </summary>
    public static class OrionConfiguration
    {
        private const string CoreRegistryKey = @"SOFTWARE\ValteMex\Orion\Core";
        private const string ConnectionStringFile = "SWNetPerfMon.DB";
        private const string ConnectionStringPrefix = "ConnectionString=";

        private static readonly Log log = new Log();
        private static readonly object connectionStringLock = new object();
        private static string connectionString;

        /// <summary>
        /// The InstallPath value of the core key; without one, the folder of the running program.
        /// </summary>
        public static string InstallPath
        {
            get
            {
                string path = GetCoreSetting("InstallPath", null);
                return string.IsNullOrEmpty(path) ? AppDomain.CurrentDomain.BaseDirectory : path;
            }
        }

        public static string NetwokAtlasPath
        {
            get { return Path.Combine(InstallPath, "Network Atlas"); }
        }

        public static string GetCoreSetting(string name, string defaultValue)
        {
            // The 32-bit view is read so that a 64-bit process sees the same values as the
            // 32-bit installer wrote.
            using (RegistryKey localKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
            using (RegistryKey coreKey = localKey.OpenSubKey(CoreRegistryKey))
            {
                object value = coreKey != null ? coreKey.GetValue(name) : null;
                return value != null ? value.ToString() : defaultValue;
            }
        }

        /// <summary>
        /// The first ConnectionString line of SWNetPerfMon.DB, read once and kept until
        /// ClearConnectionString.
        /// </summary>
        internal static string ConnectionString
        {
            get
            {
                lock (connectionStringLock)
                {
                    if (connectionString == null)
                    {
                        connectionString = ReadConnectionString(Path.Combine(InstallPath, ConnectionStringFile));
                    }
                    return connectionString;
                }
            }
        }

        public static void ClearConnectionString()
        {
            lock (connectionStringLock)
            {
                connectionString = null;
            }
        }

        private static string ReadConnectionString(string fileName)
        {
            if (!File.Exists(fileName))
            {
                throw new FileNotFoundException(string.Format("Database connection file '{0}' not found.", fileName), fileName);
            }

            foreach (string line in File.ReadAllLines(fileName))
            {
                string text = line.Trim();
                if (text.StartsWith(ConnectionStringPrefix, StringComparison.OrdinalIgnoreCase))
                {
                    return EncryptedConnectionString.Decrypt(text.Substring(ConnectionStringPrefix.Length));
                }
            }

            log.ErrorFormat("No connection string found in '{0}'.", fileName);
            throw new InvalidOperationException(string.Format("No connection string found in '{0}'.", fileName));
        }
    }
}
