/*
 * Builds a CSV inventory of version information for the files matching the masks in a configured
 * folder and adds it to a diagnostics zip. The constructor reads its settings from the task's XML
 * node. Run resolves the folder, collects the files, writes the header and one row per file into
 * memory, then stores the result under OutputFile. WriteHeader and WriteFile are virtual, so the
 * columns can be changed together.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;
using ValteMex.Logging;

namespace ValteMex.Diagnostics
{
    /// <summary>
    /// Lists the version information of the files in Path that match Mask (separated by ';',
    /// "*.dll;*.exe" when absent) as a CSV stored as OutputFile.
    /// </summary>
    class AssemblyInfoTask : Task
    {
        private static readonly Log log = new Log();

        private readonly string description;
        private readonly string outputFile;
        private readonly string path;
        private readonly string[] masks;
        private readonly bool recursive;

        public AssemblyInfoTask(XmlNode node)
        {
            description = GetAttribute(node, "Description", false);
            outputFile = GetAttribute(node, "OutputFile", false);
            path = GetAttribute(node, "Path", false);

            string mask = GetAttribute(node, "Mask", true);
            // Example: Mask "*.dll; ;*.exe " yields {"*.dll", "*.exe"}, since blank parts are
            // dropped after trimming; an empty or missing Mask uses the default.
            masks = (string.IsNullOrEmpty(mask) ? "*.dll;*.exe" : mask).Split(';').Select(m => m.Trim()).Where(m => m.Length > 0).ToArray();
            recursive = GetAttributeAsBool(node, "Recursive", true, false);
        }

        public override string Description
        {
            get { return description; }
        }

        public override void Run(ZipOutputStream zipStream, IDictionary<string, string> dupWatcher)
        {
            string folder = Environment.ExpandEnvironmentVariables(path);
            // Environment variables are expanded first; a relative path is then resolved against
            // RootDirectory when one is set.
            if (!Path.IsPathRooted(folder) && RootDirectory != null)
                folder = Path.GetFullPath(Path.Combine(RootDirectory.FullName, folder));

            if (!Directory.Exists(folder))
            {
                // A missing folder only logs a warning, and no entry is added to the zip.
                log.WarnFormat("Folder '{0}' of '{1}' not found.", folder, description);
                return;
            }

            // Distinct removes files matched by more than one mask, such as "*.dll" and "a*";
            // case-insensitive ordering keeps the rows in a stable order.
            var files = masks.SelectMany(m => Directory.GetFiles(folder, m, recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly))
                .Distinct()
                .OrderBy(f => f, StringComparer.OrdinalIgnoreCase);

            using (var csv = new MemoryStream())
            {
                // leaveOpen keeps the memory stream usable after the writer is disposed; disposing
                // the writer flushes its buffer, which must happen before the stream is rewound.
                using (var csvFile = new StreamWriter(csv, Encoding.UTF8, 1024, true))
                {
                    WriteHeader(csvFile);
                    foreach (string file in files)
                    {
                        // A file whose version information cannot be read is logged and skipped
                        // without ending the task.
                        try
                        {
                            WriteFile(csvFile, file);
                        }
                        catch (Exception ex)
                        {
                            log.Warn(string.Format("Unable to read version information of {0}", file), ex);
                        }
                    }
                }

                csv.Position = 0;
                AddStreamToZip(csv, outputFile, zipStream);
            }
        }

        protected virtual void WriteHeader(StreamWriter csvFile)
        {
            csvFile.WriteLine("File,FileVersion,ProductVersion,ProductName,CompanyName,Size,LastWriteTime");
        }

        protected virtual void WriteFile(StreamWriter csvFile, string file)
        {
            FileVersionInfo version = FileVersionInfo.GetVersionInfo(file);
            var info = new FileInfo(file);
            DiagnosticsHelper.AddCsvEntry(csvFile, file);
            DiagnosticsHelper.AddCsvEntry(csvFile, version.FileVersion);
            DiagnosticsHelper.AddCsvEntry(csvFile, version.ProductVersion);
            DiagnosticsHelper.AddCsvEntry(csvFile, version.ProductName);
            DiagnosticsHelper.AddCsvEntry(csvFile, version.CompanyName);
            DiagnosticsHelper.AddCsvEntry(csvFile, info.Length.ToString(CultureInfo.InvariantCulture));
            // Size and time use the invariant culture, the time in the sortable "s" format, so
            // these columns do not depend on the current culture.
            DiagnosticsHelper.AddCsvEntry(csvFile, info.LastWriteTime.ToString("s", CultureInfo.InvariantCulture));
            csvFile.WriteLine();
        }
    }
}
