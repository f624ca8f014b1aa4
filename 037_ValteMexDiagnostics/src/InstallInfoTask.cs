using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.Win32;

namespace ValteMex.Diagnostics
{
    /// <summary>
    /// Lists the installed programs of the registry's Uninstall keys (both registry views) as a
    /// CSV named OutputFile, sorted by name.
    /// </summary>
    class InstallInfoTask : Task
    {
        private const string UninstallKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";

        private readonly string description;
        private readonly string outputFile;

        public InstallInfoTask(XmlNode node)
        {
            description = GetAttribute(node, "Description", false);
            outputFile = GetAttribute(node, "OutputFile", false);
        }

        public override string Description
        {
            get { return description; }
        }

        public override void Run(ZipOutputStream zipStream, IDictionary<string, string> dupWatcher)
        {
            var products = new List<string[]>();
            // Both views are read so that 32-bit and 64-bit installs both appear. The 64-bit view
            // is read first.
            foreach (var view in new[] { RegistryView.Registry64, RegistryView.Registry32 })
            {
                using (RegistryKey hklm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, view))
                using (RegistryKey uninstall = hklm.OpenSubKey(UninstallKey))
                {
                    if (uninstall == null)
                        continue;

                    foreach (string subKeyName in uninstall.GetSubKeyNames())
                    {
                        using (RegistryKey product = uninstall.OpenSubKey(subKeyName))
                        {
                            var name = product == null ? null : product.GetValue("DisplayName") as string;
                            // Keys without a DisplayName are skipped, as are keys that can't be
                            // opened.
                            if (string.IsNullOrEmpty(name))
                                continue;

                            products.Add(new[] { name, product.GetValue("DisplayVersion") as string, product.GetValue("Publisher") as string,
                                product.GetValue("InstallDate") as string, product.GetValue("InstallLocation") as string, subKeyName });
                        }
                    }
                }
            }

            using (var csv = new MemoryStream())
            {
                // leaveOpen keeps the MemoryStream usable after the writer is disposed, which
                // flushes the CSV into it.
                using (var csvFile = new StreamWriter(csv, Encoding.UTF8, 1024, true))
                {
                    csvFile.WriteLine("DisplayName,DisplayVersion,Publisher,InstallDate,InstallLocation,ProductCode");
                    // Entries are grouped by registry key name (p[5]) and the first one seen is
                    // kept. A key visible in both views is therefore listed once, from the 64-bit
                    // view.
                    foreach (var product in products.GroupBy(p => p[5]).Select(g => g.First()).OrderBy(p => p[0]))
                    {
                        foreach (string value in product)
                            DiagnosticsHelper.AddCsvEntry(csvFile, value);
                        csvFile.WriteLine();
                    }
                }

                // Rewound so AddStreamToZip reads the CSV from its start.
                csv.Position = 0;
                AddStreamToZip(csv, outputFile, zipStream);
            }
        }
    }
}
