using Microsoft.Win32;

namespace ValteMex.Net.ApplicationImprovementProgramLibrary
{
    /// <summary>
    /// Statistics for the Application Improvement Program, one registry value per key under the product's key.
    /// </summary>
    public static class StatStorage
    {
        private const string StatisticsKey = @"SOFTWARE\ValteMex\ApplicationImprovementProgram";

        /// <summary>
        /// A later write of the same key replaces the earlier value.
        /// </summary>
        public static void Write(string product, string key, string value)
        {
            using (RegistryKey productKey = Registry.LocalMachine.CreateSubKey(StatisticsKey + "\\" + product))
            {
                productKey.SetValue(key, value);
            }
        }
    }
}
