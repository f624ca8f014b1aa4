/*
 * Collects machine-level diagnostics into the zip archive. It copies the runtime's machine.config
 * under SystemInformation, then writes a CSV-style temporary file and stores it under the entry
 * name taken from the task's OutputFile attribute. That file holds OS, CPU, memory, paging-file
 * and time-zone figures plus SCHANNEL protocol registry settings. Run drives the sequence, and
 * GetSystemInformation fills the writer. It calls GetTimeZone for the zone returned by a query on
 * Orion.Environment, and CheckRegistryFor for each protocol; CheckRegistryFor relies on
 * CheckFeatureEnabled to read the registry. Failures inside Run are logged rather than thrown, so
 * a broken step yields a partial report or failure text instead of stopping the archive.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.Win32;
using ValteMex.InformationService.Contract2;
using ValteMex.Logging;
using ValteMex.Orion.Common;
using ValteMex.Orion.Core.Common;

namespace ValteMex.Diagnostics
{
    internal class SystemInfoTask : Task
    {
        private static readonly Log log = new Log();
        private readonly string outputFile;
        /// <summary>
        /// SCHANNEL protocol key paths under HKEY_LOCAL_MACHINE; each ends in a backslash so that
        /// appending ServerPart or ClientPart yields a full subkey such as ...\TLS 1.2\Server.
        /// </summary>
        private const string TLS1_0RegistryKey = @"SYSTEM\CurrentControlSet\Control\SecurityProviders\SCHANNEL\Protocols\TLS 1.0\";
        private const string TLS1_1RegistryKey = @"SYSTEM\CurrentControlSet\Control\SecurityProviders\SCHANNEL\Protocols\TLS 1.1\";
        private const string TLS1_2RegistryKey = @"SYSTEM\CurrentControlSet\Control\SecurityProviders\SCHANNEL\Protocols\TLS 1.2\";
        private const string SSL2_0RegistryKey = @"SYSTEM\CurrentControlSet\Control\SecurityProviders\SCHANNEL\Protocols\SSL 2.0\";
        private const string SSL3_0RegistryKey = @"SYSTEM\CurrentControlSet\Control\SecurityProviders\SCHANNEL\Protocols\SSL 3.0\";
        private const string ServerPart = "Server";
        private const string ClientPart = "Client";
        /// <summary>
        /// Name of the registry value read from each protocol key; it is also written as a label in
        /// the CSV row when that value exists.
        /// </summary>
        private const string DisabledByDefaultPart = "DisabledByDefault";
        /// <summary>
        /// OutputFile is required: GetAttribute throws ArgumentException when it is absent, so a
        /// sysinfo element without it fails at construction. Its value becomes the zip entry name
        /// of the generated report.
        /// </summary>
        public SystemInfoTask(XmlNode node)
        {
            this.outputFile = this.GetAttribute(node, "OutputFile", false);
        }

        public override string Description
        {
            get { return Strings.Resources.DIAGNCODE_VB1_4; }
        }

        public override void Run(ZipOutputStream zipStream, IDictionary<string, string> dupWatcher)
        {
            log.Debug("Getting system information");

            // GetTempFileName creates an empty file and returns its path, which is why the writer
            // below opens it with OpenOrCreate; the finally block removes it whatever happens.
            string systemInformationFile = Path.GetTempFileName();
            try
            {
                string machineConfigFilePath = System.Runtime.InteropServices.RuntimeEnvironment.SystemConfigurationFile;
                string zipEntryName = "SystemInformation\\machine.config";

                // AddFileToZip logs and swallows IOException itself, so a missing or unreadable
                // machine.config does not prevent the report below from being produced.
                AddFileToZip(machineConfigFilePath, zipEntryName, zipStream);

                // The writer must be disposed before the file is zipped; otherwise buffered lines
                // would not yet be on disk and the archived copy could be truncated.
                using (StreamWriter systemInformation = new StreamWriter(File.Open(systemInformationFile, FileMode.OpenOrCreate), Encoding.UTF8))
                {
                    GetSystemInformation(systemInformation);
                }

                AddFileToZip(systemInformationFile, outputFile, zipStream);
            }
            catch (Exception ex)
            {
                log.Error("Failed to get system information", ex);
            }
            finally
            {
                // Deletion errors are ignored so that cleanup cannot replace the outcome of the
                // run with a new exception.
                try { File.Delete(systemInformationFile); }
                catch { }
            }
        }

        /// <summary>
        /// Reads the TimeZone column of the first row returned by the query over a system
        /// information-service connection, which is disposed once the query returns. An empty
        /// result makes Rows[0] throw. That error, like any connection or query error, is logged
        /// and turned into the fixed text 'Failed to get time zone', which then appears in the CSV
        /// as the value.
        /// </summary>
        string GetTimeZone()
        {
            DataTable timeZone;
            try
            {
                timeZone = new DataTable();
                string query = "SELECT TimeZone FROM Orion.Environment";
                using (var infoServiceProxy = InformationServiceConnectionProvider.CreateSystemConnectionV3())
                {
                    timeZone = DiagnosticsHelper.ExecuteSwisQuery(infoServiceProxy, query);
                }
                return timeZone.Rows[0]["TimeZone"].ToString();
            }
            catch (Exception ex)
            {
                log.Error("Failed to get time zone", ex);
            }
            return "Failed to get time zone";
        }

        /// <summary>
        /// Writes a header line, then for each measure a label entry, a value entry and a line
        /// break, so each parameter lands on its own row. The values come from
        /// EnvironmentInfoHelper, and their formatting is left to those helpers and to AddCsvEntry.
        /// </summary>
        private void GetSystemInformation(StreamWriter csvFile)
        {
            csvFile.WriteLine("Parameter, Value");
            DiagnosticsHelper.AddCsvEntry(csvFile, "OSVersion");
            DiagnosticsHelper.AddCsvEntry(csvFile, EnvironmentInfoHelper.GetOSVersion());
            csvFile.WriteLine();
            DiagnosticsHelper.AddCsvEntry(csvFile, "CPUInformation");
            DiagnosticsHelper.AddCsvEntry(csvFile, EnvironmentInfoHelper.GetCPUName());
            csvFile.WriteLine();
            DiagnosticsHelper.AddCsvEntry(csvFile, "CurrentCPUUssage");
            DiagnosticsHelper.AddCsvEntry(csvFile, EnvironmentInfoHelper.GetCPUCurrentUssage());
            csvFile.WriteLine();
            DiagnosticsHelper.AddCsvEntry(csvFile, "TotalPhysicalMemory");
            DiagnosticsHelper.AddCsvEntry(csvFile, EnvironmentInfoHelper.GetPhysicalMemoryInfo());
            csvFile.WriteLine();
            DiagnosticsHelper.AddCsvEntry(csvFile, "FreePhysicalMemory");
            DiagnosticsHelper.AddCsvEntry(csvFile, EnvironmentInfoHelper.GetFreeVisiblePhysicalMemoryInfo());
            csvFile.WriteLine();
            DiagnosticsHelper.AddCsvEntry(csvFile, "FreeVirtualMemory");
            DiagnosticsHelper.AddCsvEntry(csvFile, EnvironmentInfoHelper.GetFreeVisibleVirtualMemoryInfo());
            csvFile.WriteLine();
            DiagnosticsHelper.AddCsvEntry(csvFile, "FreeSpaceInPagingFiles");
            DiagnosticsHelper.AddCsvEntry(csvFile, EnvironmentInfoHelper.GetFreeSpaceInPagingFilesInfo());
            csvFile.WriteLine();
            DiagnosticsHelper.AddCsvEntry(csvFile, "CurrentTimeZone");
            DiagnosticsHelper.AddCsvEntry(csvFile, this.GetTimeZone());
            csvFile.WriteLine();

            // Every protocol is checked with a default of true, so a missing key, or a key without
            // the relevant values, is reported as enabled.
            CheckRegistryFor("TLS 1.0 Server Enabled", TLS1_0RegistryKey + ServerPart, true, csvFile);
            CheckRegistryFor("TLS 1.0 Client Enabled", TLS1_0RegistryKey + ClientPart, true, csvFile);
            CheckRegistryFor("TLS 1.1 Server Enabled", TLS1_1RegistryKey + ServerPart, true, csvFile);
            CheckRegistryFor("TLS 1.1 Client Enabled", TLS1_1RegistryKey + ClientPart, true, csvFile);
            CheckRegistryFor("TLS 1.2 Server Enabled", TLS1_2RegistryKey + ServerPart, true, csvFile);
            CheckRegistryFor("TLS 1.2 Client Enabled", TLS1_2RegistryKey + ClientPart, true, csvFile);
            CheckRegistryFor("SSL 2.0 Server Enabled", SSL2_0RegistryKey + ServerPart, true, csvFile);
            CheckRegistryFor("SSL 2.0 Client Enabled", SSL2_0RegistryKey + ClientPart, true, csvFile);
            CheckRegistryFor("SSL 3.0 Server Enabled", SSL3_0RegistryKey + ServerPart, true, csvFile);
            CheckRegistryFor("SSL 3.0 Client Enabled", SSL3_0RegistryKey + ClientPart, true, csvFile);
        }

        /// <summary>
        /// Writes one row: the label and the resolved enabled flag. Only when the key held an
        /// integer DisabledByDefault value does it add the DisabledByDefault label and its flag.
        /// Example: Enabled=0 and DisabledByDefault=1 give label, False, DisabledByDefault, True.
        /// </summary>
        private static void CheckRegistryFor(string keyName, string key, bool defaultVal, StreamWriter csvFile)
        {
            DiagnosticsHelper.AddCsvEntry(csvFile, keyName);
            Tuple<bool, bool?> isTlsEnabled = CheckFeatureEnabled(key, defaultVal);
            DiagnosticsHelper.AddCsvEntry(csvFile, isTlsEnabled.Item1.ToString());
            if (isTlsEnabled.Item2.HasValue)
            {
                DiagnosticsHelper.AddCsvEntry(csvFile, DisabledByDefaultPart);
                DiagnosticsHelper.AddCsvEntry(csvFile, isTlsEnabled.Item2.Value.ToString());
            }
            csvFile.WriteLine();
        }

        /// <summary>
        /// Returns the effective enabled flag and, separately, the DisabledByDefault flag, which is
        /// null when that value is absent or not an integer. An integer Enabled value wins: 1 means
        /// true and any other integer false. Without it, DisabledByDefault decides (1 gives false,
        /// other integers true). With neither, or with no key at all, defaultValue is returned.
        /// Example: only DisabledByDefault=0 present gives (true, false).
        /// </summary>
        public static Tuple<bool, bool?> CheckFeatureEnabled(string regPath, bool defaultValue)
        {
            bool value = defaultValue;
            bool? disabledByDefault = null;
            try
            {
                using (var key = Registry.LocalMachine.OpenSubKey(regPath))
                {
                    if (key != null)
                    {
                        object disabledByDefVal = key.GetValue(DisabledByDefaultPart);
                        if (disabledByDefVal is int)
                            disabledByDefault = (int)disabledByDefVal == 1;

                        object enabled = key.GetValue("Enabled");
                        if (enabled is int )
                            value = (int)enabled == 1;
                        else if (!disabledByDefault.HasValue)
                            value = defaultValue;
                        else
                            value = !disabledByDefault.Value;

                    }
                }
            }
            catch (Exception e)
            {
                // Registry errors such as denied access are logged; whatever was already resolved
                // before the failure is still returned.
                log.Error($"Exception occurred during getting registry value for {regPath}", e);
            }

            log.Warn($"Registry value for {regPath} not found! The defualt value is {defaultValue.ToString()}");

            return new Tuple<bool, bool?>(value, disabledByDefault);
        }
    }
}
