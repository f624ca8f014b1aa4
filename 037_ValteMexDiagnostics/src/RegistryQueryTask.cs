/*
 * Reads Windows registry keys named by an XML task node and writes their values as comma-separated
 * rows into a temporary file, which is then added to the zip stream under the configured output
 * name. The constructor fixes the query mode, value name, registry view and key path. Run picks
 * one of four query methods by mode. Each method opens its key through OpenRegistryKey and emits
 * rows of key name, value name and value text through AddSingleValue or AddEmptyKey. A separate
 * static helper reads an "Enabled" value under HKEY_LOCAL_MACHINE to decide whether a feature is
 * on.
 */
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.Win32;
using ValteMex.Logging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace ValteMex.Diagnostics
{
    class RegistryQueryTask : Task
    {
        private static readonly Log log = new Log();

        /// <summary>
        /// SingleValue reads one named value of the key. Values reads every value of the key
        /// itself. Children reads the values of each immediate sub key but not of the key itself.
        /// Subtree reads the key and all of its descendants.
        /// </summary>
        private enum QueryModes
        {
            SingleValue,
            Values,
            Children,
            Subtree
        }

        private readonly string description;
        private readonly string outputFile;
        private readonly string regKeyPath;
        private readonly string regKeyValueName;
        private readonly QueryModes queryMode;

        /// <summary>
        /// When true, keys are opened in the 64-bit registry view, otherwise in the 32-bit view;
        /// every query in Run uses it.
        /// </summary>
        private readonly bool _registry64;

        public RegistryQueryTask(XmlNode node)
        {
            description = GetAttribute(node, "Description", false);
            outputFile = GetAttribute(node, "OutputFile", false);

            try
            {
                // The parse ignores case, so "subtree" matches Subtree. A missing or unknown name
                // throws and falls back to Values. A numeric string such as "7" parses without
                // error and later reaches the default branch in Run.
                queryMode = (QueryModes)Enum.Parse(typeof(QueryModes), GetAttribute(node, "QueryMode", false), true);
            }
            catch (Exception ex)
            {
                log.Error("Unable to parse 'QueryMode' attribute value - setting to 'Values'", ex);
                queryMode = QueryModes.Values;
            }
            // Only SingleValue mode reads ValueName; in every other mode the field stays null.
            if(queryMode == QueryModes.SingleValue)
			  regKeyValueName = GetAttribute(node, "ValueName", false);

            _registry64 = GetAttributeAsBool(node, "Registry64", true, false);

            // The inner text is the full key path, for example HKEY_LOCAL_MACHINE\SOFTWARE\Foo,
            // whose first segment must be a hive name that OpenRegistryKey accepts.
            regKeyPath = node.InnerText;
        }

        public override string Description
        {
            get { return description; }
        }

        public override void Run(ZipOutputStream zipStream, IDictionary<string, string> dupWatcher)
        {
            log.DebugFormat("Querying system registry: {0}", description);

            string tempFull = null;
            try
            {
                // GetTempFileName already creates the file, which is why it is opened with
                // OpenOrCreate. The using block closes it before AddFileToZip reads it.
                tempFull = Path.GetTempFileName();
                using (var csvFile = new StreamWriter(File.Open(tempFull, FileMode.OpenOrCreate), Encoding.UTF8))
                {
                    switch (queryMode)
                    {
                        case QueryModes.SingleValue:
                            QuerySingleValue(csvFile, regKeyPath, regKeyValueName);
                            break;
                        case QueryModes.Values:
                            QueryAllValues(csvFile, regKeyPath);
                            break;
                        case QueryModes.Children:
                            QueryChildren(csvFile, _registry64, regKeyPath);
                            break;
                        case QueryModes.Subtree:
                            QuerySubtree(csvFile, regKeyPath);
                            break;
                        default:
                            log.ErrorFormat("Unsupported QueryMode '{0}'", Enum.GetName(typeof(QueryModes), queryMode));
                            break;
                    }
                    csvFile.Flush();
                }
                AddFileToZip(tempFull, outputFile, zipStream);
            }
            catch (Exception ex)
            {
                // Any failure, such as an unsupported hive or a value error rethrown by
                // AddSingleValue, is logged here and not passed on. If it happens before
                // AddFileToZip, nothing is added to the zip.
                log.Error("Failed to query the system registry (" + description + ")", ex);
            }
            finally
            {
                // The temporary file is deleted whether or not zipping succeeded, and a failed
                // delete is ignored.
                try
                {
                    if (tempFull != null)
                    {
                        File.Delete(tempFull);
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Writes one row "keyName,valueName,text", with "(null)" for a value that does not exist.
        /// On failure it logs the key and value name, then rethrows, so one unreadable value ends
        /// the whole query.
        /// </summary>
        private static void AddSingleValue(StreamWriter csvFile, RegistryKey key, string valueName)
		{
            try
            {
                var value = key.GetValue(valueName);
				var output = (value == null) ? "(null)" : RegistryValueToString(value, key.GetValueKind(valueName));
                csvFile.WriteLine("{0},{1},{2}", key.Name, valueName, output);
            }
            catch
            {
                log.ErrorFormat("Failed to obtain registry key value. Key: '{0}' ValueName: '{1}'", key.Name, valueName);
                throw;
            }
        }

        /// <summary>
        /// Binary data becomes unseparated hex, so bytes 0x0A,0xFF give "0AFF". A multi-string is
        /// joined with newlines, so a single value can span several lines of the output. Other
        /// kinds use ToString, so a DWORD of 1 gives "1".
        /// </summary>
        private static string RegistryValueToString(object value, RegistryValueKind valueKind)
        {
            switch (valueKind)
            {
                case RegistryValueKind.Binary:
                    return BitConverter.ToString((Byte[])value).Replace("-", string.Empty);
                case RegistryValueKind.MultiString:
                    return string.Join(Environment.NewLine, (string[])value);
            }
            return value.ToString();
        }

        /// <summary>
        /// Gives keys without values a visible row, so they still appear in the output.
        /// </summary>
        private static void AddEmptyKey(StreamWriter csvFile, RegistryKey key)
		{
            csvFile.WriteLine("{0},{1},{2}", key.Name, "(empty)", "(null)");
        }

        private void QuerySingleValue(StreamWriter csvFile, string path, string valueName)
		{
            // A missing key yields null and is only logged. An unknown hive throws and is caught
            // in Run.
            using (RegistryKey key = OpenRegistryKey(_registry64, path))
            {
                if (key != null)
                {
                    AddSingleValue(csvFile, key, valueName);
                }
                else
				{
                    log.ErrorFormat("Unable to open registry key '{0}'", path);
                }
            }
        }

        private void QueryAllValues(StreamWriter csvFile, string path)
		{	
            using (RegistryKey key = OpenRegistryKey(_registry64, path))
            {
                if (key != null)
                {
                    foreach (var valueName in key.GetValueNames())
                    {
                        AddSingleValue(csvFile, key, valueName);
                    }
                }
                else
				{
                    log.ErrorFormat("Unable to open registry key '{0}'", path);
                }
            }
        }

        /// <summary>
        /// Public and static, so it takes the registry view as a parameter. Run calls it without
        /// withSubKeys, so only one level below the path is visited.
        /// </summary>
        public static void QueryChildren(StreamWriter csvFile, bool isRegistry64, string path, bool withSubKeys = false)
		{
            using (RegistryKey rootKey = OpenRegistryKey(isRegistry64, path))
            {                
                if (rootKey != null)
                {
                    if (rootKey.SubKeyCount > 0)
                    {
                        foreach (var subKeyName in rootKey.GetSubKeyNames())
                        {
                            using (RegistryKey key = rootKey.OpenSubKey(subKeyName))
                            {
                                if (key != null)
                                {
                                    if (key.ValueCount > 0)
                                    {
                                        foreach (var valueName in key.GetValueNames())
                                        {
                                            AddSingleValue(csvFile, key, valueName);
                                        }
                                    }
                                    else
                                    {
                                        AddEmptyKey(csvFile, key);
                                    }
                                    if (withSubKeys && key.SubKeyCount > 0)
                                    {
                                        // key.Name is the full path including the hive name, so
                                        // OpenRegistryKey can parse it again with the same view.
                                        QueryChildren(csvFile, isRegistry64, key.Name, true);
                                    }
                                }
                                else
                                {
                                    // A sub key that opens as null is logged and skipped, and the
                                    // remaining siblings are still visited.
                                    log.ErrorFormat("Unable to open sub key '{0}' of registry key '{1}'", subKeyName, path);
                                }
                            }                            
                        }
                    }
                }
                else
				{
                    log.ErrorFormat("Unable to open registry key '{0}'", path);
                }
            }
        }

        /// <summary>
        /// Visits keys depth first, writing a key's rows before those of its descendants. For a key
        /// A holding value v with an empty child B, this gives the row for A,v and then
        /// A\B,(empty),(null).
        /// </summary>
        private static void AddSubtree_Recursive(StreamWriter csvFile, RegistryKey parentKey)
        {
            if (parentKey.ValueCount > 0)
            {
                foreach (var valueName in parentKey.GetValueNames())
                {
                    AddSingleValue(csvFile, parentKey, valueName);
                }
            }
            else
            {
                AddEmptyKey(csvFile, parentKey);
            }
            foreach (var subKeyName in parentKey.GetSubKeyNames())
            {
                using (RegistryKey subKey = parentKey.OpenSubKey(subKeyName))
                {
                    if (subKey != null)
                    {
                        AddSubtree_Recursive(csvFile, subKey);
                    }
                    else
                    {
                        log.ErrorFormat("Unable to open sub key '{0}' of registry key '{1}'", subKeyName, parentKey.Name);
                    }
                }
            }
        }

        /// <summary>
        /// Unlike Children mode, this includes the values of the starting key itself.
        /// </summary>
        private void QuerySubtree(StreamWriter csvFile, string path)
		{
            using (RegistryKey key = OpenRegistryKey(_registry64, path))
            {
                if (key != null)
                {
                    AddSubtree_Recursive(csvFile, key);
                }
                else
				{
                    log.ErrorFormat("Unable to open registry key '{0}'", path);
                }
            }
        }

        /// <summary>
        /// Splits the path on backslashes and matches the first segment case-insensitively. For
        /// "hkey_local_machine\SOFTWARE\Foo" the hive is LocalMachine and the sub key is
        /// "SOFTWARE\Foo". The result is null when the sub key does not exist.
        /// </summary>
        private static RegistryKey OpenRegistryKey(bool isRegistry64, string path)
        {
            var parts = path.Split('\\');
            RegistryHive hive;
            switch (parts[0].ToUpperInvariant())
            {
                case "HKEY_CLASSES_ROOT":
                    hive = RegistryHive.ClassesRoot;
					break;
                case "HKEY_CURRENT_USER":
                    hive = RegistryHive.CurrentUser;
					break;
                case "HKEY_LOCAL_MACHINE":
                    hive = RegistryHive.LocalMachine;
					break;
                case "HKEY_USERS":
                    hive = RegistryHive.Users;
					break;
                case "HKEY_CURRENT_CONFIG":
                    hive = RegistryHive.CurrentConfig;
					break;
                default:
                    // This exception propagates to Run's catch, so the task logs an error and adds
                    // nothing to the zip.
                    throw new ApplicationException(string.Format("Unsupported registry hive {0}", parts[0]));
            }

            RegistryKey baseKey = RegistryKey.OpenBaseKey(hive, isRegistry64 ? RegistryView.Registry64 : RegistryView.Registry32);

            string subkeyName = string.Join(@"\", parts, 1, parts.Length - 1);
            return baseKey.OpenSubKey(subkeyName);
        }

        /// <summary>
        /// Reads HKEY_LOCAL_MACHINE in the process's default view, not the configured Registry64
        /// view.
        /// </summary>
        public static bool CheckIfFeatureEnabled(string regPath, bool defaultValue)
        {
            try
            {
                using (var regKey = Registry.LocalMachine.OpenSubKey(regPath))
                {
                    if (regKey != null)
                    {
                        var value = regKey.GetValue("Enabled");
                        // If the key exists, the result is false only when Enabled is an int other
                        // than 1. A DWORD of 0 gives false, while a string "0" or a missing value
                        // gives true.
                        return !(value is int) || (int) value == 1;
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(string.Format("Exception occurred during getting registry value for {0}", regPath), ex);
            }
            // Reached only when the key is missing or reading it threw; the caller's default is
            // then returned.
            log.Warn(string.Format("Registry value for {0} not found! The defualt value is {1}", regPath, defaultValue.ToString()));
            return defaultValue;
        }
    }
}
