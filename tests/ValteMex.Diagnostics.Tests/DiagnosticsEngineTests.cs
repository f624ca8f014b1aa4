/*
 * Runs the diagnostics engine over a job folder from the test output and checks the zip it writes.
 * The first test prepares environment variables, log file times and a registry value, starts the
 * information service host and a one-shot HTTP listener, runs the tasks and then checks one entry
 * per task type. The second test runs the services task alone. ReadEntries turns a zip into a map
 * from entry name to text. Parallel test runs are off for the whole assembly because the tests
 * share environment variables, fixed ports and files under the temp folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ValteMex.Diagnostics.Tests
{
    public class DiagnosticsEngineTests
    {
        /// <summary>
        /// Holds the job definition and the files the tasks read: a Windows folder, the WMI host
        /// file, logs and the entity file.
        /// </summary>
        private static readonly string JobFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Job");

        [Fact]
        public void RunTasksWritesEachTaskOutputIntoTheZip()
        {
            // SystemRoot is redirected into the job folder, and WMI_HOST_FILE names a file in the
            // same folder.
            Environment.SetEnvironmentVariable("SystemRoot", Path.Combine(JobFolder, "Windows"));
            Environment.SetEnvironmentVariable("WMI_HOST_FILE", Path.Combine(JobFolder, "wmi-host.xml"));
            // app.log is one day old and old.log thirty days old; the test expects only the first
            // to be taken into the zip.
            File.SetLastWriteTime(Path.Combine(JobFolder, "Logs", "app.log"), DateTime.Now.AddDays(-1));
            File.SetLastWriteTime(Path.Combine(JobFolder, "Logs", "old.log"), DateTime.Now.AddDays(-30));
            // The registry task is expected to export this value as a name,value line in
            // registry.csv.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\ValteMexDiagnosticsTests"))
            {
                key.SetValue("DatabaseServer", "127.0.0.1");
            }

            string zipFile = Path.Combine(Path.GetTempPath(), "ValteMexDiagnosticsTests", "diagnostics.zip");
            using (var swis = InformationServiceHost.Program.Open(Path.Combine(JobFolder, "swis-entities.xml"), 17787))
            using (var rest = new HttpListener())
            {
                rest.Prefixes.Add("http://127.0.0.1:17788/");
                rest.Start();
                // Serves only the first request, with a fixed JSON body that status.json must hold
                // verbatim.
                rest.BeginGetContext(ar =>
                {
                    var context = rest.EndGetContext(ar);
                    var body = Encoding.UTF8.GetBytes("{\"status\":\"up\"}");
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }, null);

                // The engine is disposed before the zip is read back.
                using (var engine = new DiagnosticsEngine(new DirectoryInfo(JobFolder)))
                {
                    engine.OutputZipFile = zipFile;
                    // The listener and the service host stay up until RunTasks returns.
                    engine.RunTasks(5);
                }
            }

            var entries = ReadEntries(zipFile);
            Assert.Contains("Orion started", entries[Path.Combine("Logs", "app.log")]);
            // Entry names use the platform's path separator, hence Path.Combine in the lookups.
            Assert.DoesNotContain(Path.Combine("Logs", "old.log"), entries.Keys);
            Assert.Contains("orion.example.test", entries["hosts.txt"]);
            Assert.Contains("exec works", entries["echo.txt"]);
            Assert.Contains("ValteMex.Diagnostics.exe", entries["versions.csv"]);
            Assert.Contains("ValteMex.Diagnostics, Version=", entries["assemblies.csv"]);
            // Only assemblies, not other files of the output folder, are listed in assemblies.csv.
            Assert.DoesNotContain("xunit.runner.json", entries["assemblies.csv"]);
            Assert.Contains("DatabaseServer,127.0.0.1", entries["registry.csv"]);
            Assert.Contains("OrionModuleEngine", entries["services.txt"]);
            Assert.Contains("<VirtualSize>200 MB</VirtualSize>", entries["services.xml"]);
            Assert.Contains("NT AUTHORITY\\SYSTEM", entries["processes.xml"]);
            Assert.Contains("Central Europe Standard Time", entries["sysinfo.csv"]);
            Assert.Contains("Xeon Test CPU", entries["sysinfo.csv"]);
            Assert.Contains("2,edge-switch,Juniper", entries["nodes.csv"]);
            Assert.Equal("{\"status\":\"up\"}", entries["status.json"]);
        }

        [Fact]
        public void ServicesTxtKeepsAServiceWhoseProcessHasExited()
        {
            Environment.SetEnvironmentVariable("WMI_HOST_FILE", Path.Combine(JobFolder, "wmi-host.xml"));
            var task = new XmlDocument();
            task.LoadXml("<Services Description=\"Services\" OutputFile=\"services\" OutputFormats=\"txt\" />");
            string zipFile = Path.Combine(Path.GetTempPath(), "ValteMexDiagnosticsTests", "services.zip");
            Directory.CreateDirectory(Path.GetDirectoryName(zipFile));

            // The task writes into a zip stream the test opens itself, with an empty variable map.
            using (var zip = new ZipOutputStream(File.Create(zipFile)))
            {
                new ServicesInfoTask(task.DocumentElement).Run(zip, new Dictionary<string, string>());
            }

            Assert.Contains("OrionAlertingService", ReadEntries(zipFile)["services.txt"]);
        }

        internal static Dictionary<string, string> ReadEntries(string zipFile)
        {
            var entries = new Dictionary<string, string>();
            using (var zip = new ZipFile(zipFile))
            {
                foreach (ZipEntry entry in zip)
                {
                    // Directory entries are skipped, and each file entry is read whole as text.
                    if (!entry.IsFile)
                        continue;
                    using (var reader = new StreamReader(zip.GetInputStream(entry)))
                    {
                        // Add throws on a duplicate name, so two entries with one name would fail
                        // the test.
                        entries.Add(entry.Name, reader.ReadToEnd());
                    }
                }
            }
            return entries;
        }
    }
}
