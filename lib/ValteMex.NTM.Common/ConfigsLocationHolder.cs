/*
 * Builds the product's folder and file paths under the machine-wide application data folder, for
 * example ...\Configs\Roles.config. The base folder is computed once, when the class is first
 * used. Each property combines its path anew on every read.
 */
using System;
using System.IO;

namespace ValteMex.NTM.Common
{
    /// <summary>
    /// Folders and config files of Network Topology Mapper under the machine-wide application data folder.
    /// </summary>
    public static class ConfigsLocationHolder
    {
        private static readonly string ProductDataFolder = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "ValteMex", "Network Topology Mapper");

        public static string ConfigFolderPath
        {
            get { return Path.Combine(ProductDataFolder, "Configs"); }
        }

        public static string DataFolderPath
        {
            get { return Path.Combine(ProductDataFolder, "Data"); }
        }

        public static string IconsFolderPath
        {
            get { return Path.Combine(ProductDataFolder, "Icons"); }
        }

        public static string LogsFolderPath
        {
            get { return Path.Combine(ProductDataFolder, "Logs"); }
        }

        public static string CustomToolsFolder
        {
            get { return Path.Combine(ProductDataFolder, "CustomTools"); }
        }

        /// <summary>
        /// Earlier versions kept the custom tools inside the configs folder.
        /// </summary>
        public static string OldCustomToolsFolder
        {
            // Lies under Configs, unlike CustomToolsFolder, which sits directly under the product
            // folder.
            get { return Path.Combine(ConfigFolderPath, "CustomTools"); }
        }

        public static string CalculationConfigPath
        {
            get { return Path.Combine(ConfigFolderPath, "Calculation.config"); }
        }

        public static string RoleConfigFilePath
        {
            get { return Path.Combine(ConfigFolderPath, "Roles.config"); }
        }
    }
}
