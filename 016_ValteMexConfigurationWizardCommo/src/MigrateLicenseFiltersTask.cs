/*
 * Moves license filters from the registry into the database. Execute rejects a null host but
 * otherwise does not use it. It reads the value names under the Core module's LicenseFilter key
 * and parses each into a product name and version. Each parsed pair is inserted into
 * Licensing_LicenseFilters unless it already exists. A missing key, an empty key or no matching
 * names ends the task with only a log line.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using ValteMex.Logging;
using ValteMex.Orion.Common;
using ValteMex.Orion.Core.Common;

namespace ValteMex.ConfigurationWizard.Common
{
    internal class MigrateLicenseFiltersTask : IMigrateLicenseFiltersTask
    {
        private const string CORE_KEY = "Core";
        private const string LICENSE_FILTER_KEY = "LicenseFilter";

        private static readonly Log Log = new Log();

        /// <summary>
        /// Parsed pair from one registry value name. ToString feeds the debug and insert log lines.
        /// </summary>
        private class FilterSpec
        {
            public string ProductName { get; set; }
            public int LicenseVersion { get; set; }

            public override string ToString()
            {
                return string.Format("[ProductName: {0}, LicenseVersion: {1}]", ProductName, LicenseVersion);
            }
        }

        public void Execute(IOrionConfigHost host)
        {
            if (host == null)
            {
                throw new ArgumentNullException("host");
            }

            var filters = LoadFiltersFromRegistry();
            // An empty array from a missing or empty key stops here, before any database work.
            if(!filters.Any())
            {
                Log.Info("No license filters found in registry, nothing to migrate to DB.");
                return;
            }

            Log.InfoFormat("Found {0} license fitlers in registry, migrating to DB.", filters.Length);

            // The joined list of filters is built only when debug logging is on.
            if (Log.IsDebugEnabled)
            {
                string filterString = string.Join(", ", filters.AsEnumerable());
                Log.DebugFormat("Migrating following license filters: {0}.", filterString);
            }

            SaveToDb(filters);
        }

        private static void SaveToDb(FilterSpec[] filters)
        {
            foreach (var filter in filters)
            {
                // IF NOT EXISTS makes reruns harmless. The product-name check uses a
                // case-insensitive collation, so names that differ only in case count as the same
                // row. Duplicates within one run also become no-ops.
                using (var sqlCommand = SqlHelper.GetTextCommand(@"
IF NOT EXISTS(SELECT * FROM [dbo].[Licensing_LicenseFilters] WHERE LicenseVersion = @licenseVersion AND ProductName = @productName collate SQL_Latin1_General_CP1_CI_AS)
BEGIN
INSERT INTO [dbo].[Licensing_LicenseFilters]
           ([LicenseVersion]
           ,[ProductName])
     VALUES
           (@licenseVersion
           ,@productName)
END
"))
                {
                    sqlCommand.Parameters.AddWithValue("@productName", filter.ProductName).Size = 50; // column_size in DDL: varchar(50)
                    sqlCommand.Parameters.AddWithValue("@licenseVersion", filter.LicenseVersion);
                    // A positive row count means the INSERT ran. When the row already existed, the
                    // count is not positive.
                    var added = SqlHelper.ExecuteNonQuery(sqlCommand) > 0;
                    Log.DebugFormat("Inserted License Filter entry for {0}: {1}.", filter, added ? "YES" : "ALREADY_EXISTS");
                }
            }
        }

        private static FilterSpec[] LoadFiltersFromRegistry()
        {
            // The module key is opened with false as its second argument. A missing module key
            // yields no filters.
            using (RegistryKey moduleSettingKey = RegistrySettings.GetModuleSettingKey(CORE_KEY, false))
            {
                if (moduleSettingKey == null)
                {
                    return new FilterSpec[0];
                }

                using (RegistryKey key = moduleSettingKey.OpenSubKey(LICENSE_FILTER_KEY))
                {
                    // Only value names are parsed, never their data. After trimming, "Xyzv2"
                    // yields product "Xyz" and version 2, because greedy \w+ backtracks to the v
                    // that begins the trailing digits. Names without a lowercase v plus digits at
                    // the end are dropped silently. A digit run too large for Int32 makes
                    // Convert.ToInt32 throw.
                    if (key == null || key.ValueCount == 0)
                    {
                        return new FilterSpec[0];
                    }

                    // note: pattern matching is case-sensitive.
                    return key.GetValueNames()
                        .Select(filterString => Regex.Match(filterString.Trim(), @"^(?<productName>\w+)v(?<licenseVersion>\d+)$", RegexOptions.CultureInvariant))
                        .Where(match => match.Success)
                        .Select(match => new FilterSpec
                                             {
                                                 ProductName = match.Groups["productName"].Value,
                                                 LicenseVersion = Convert.ToInt32(match.Groups["licenseVersion"].Value)
                                             })
                        .ToArray();
                }
            }
        }
    }
}
