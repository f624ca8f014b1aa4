/*
 * Checks how DiagnosticsFileParser builds a report from result files inside a diagnostics zip.
 * AddResults writes one JSON entry holding a single suite named Suite with the given nodes. The
 * tests mix entries under ADResults using either path separator, an entry in another folder, a
 * suite with no nodes and a file that is not a zip at all.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using Newtonsoft.Json;
using ValteMex.Diagnostics.Model;
using ValteMex.Orion.ActiveDiagnostics.Contract.Results;
using Xunit;

namespace ValteMex.Diagnostics.Tests
{
    public class DiagnosticsFileParserTests
    {
        [Fact]
        public void ReportKeepsTheLatestRecentResultOfEachTestAndShowsAdvertisedOnes()
        {
            string zipFile = Path.Combine(Path.GetTempPath(), "ValteMexDiagnosticsTests", "adresults.zip");
            Directory.CreateDirectory(Path.GetDirectoryName(zipFile));
            var now = DateTime.Now;
            using (var zip = new ZipOutputStream(File.Create(zipFile)))
            {
                // Db appears twice; the report keeps only the newer result, one day old, over the
                // two-day-old one.
                AddResults(zip, "ADResults\\first.json", new DiagnosticNode { TextId = "Db", DisplayName = "Database old", Advertise = true, FinishTime = now.AddDays(-2) },
                    new DiagnosticNode { TextId = "Expired", DisplayName = "Expired", Advertise = true, FinishTime = now.AddDays(-20) });
                // The forward-slash name counts as ADResults just like the backslash one.
                AddResults(zip, "ADResults/second.json", new DiagnosticNode { TextId = "Db", DisplayName = "Database new", Advertise = true, FinishTime = now.AddDays(-1) },
                    new DiagnosticNode { TextId = "Quiet", DisplayName = "Quiet", Advertise = false, FinishTime = now });
                // Outside ADResults, so it is ignored even though it is advertised and current.
                AddResults(zip, "Other/ignored.json", new DiagnosticNode { TextId = "Other", DisplayName = "Other", Advertise = true, FinishTime = now });
            }

            DiagnosticsFileParser.Report report = DiagnosticsFileParser.AnalyzeDiagnosticsFile(zipFile, 5);

            Assert.True(report.IssuesAnalyzed);
            Assert.Equal(new[] { "Database new" }, report.Issues.Select(i => i.Name));
            // SuiteName comes from the suite the node was stored in.
            Assert.Equal("Suite", report.Issues.Single().SuiteName);
        }

        [Fact]
        public void ASuiteWithoutNodesLeavesTheOtherResultsInTheReport()
        {
            string zipFile = Path.Combine(Path.GetTempPath(), "ValteMexDiagnosticsTests", "adresults-nonodes.zip");
            Directory.CreateDirectory(Path.GetDirectoryName(zipFile));
            using (var zip = new ZipOutputStream(File.Create(zipFile)))
            {
                AddResults(zip, "ADResults\\first.json", new DiagnosticNode { TextId = "Db", DisplayName = "Database", Advertise = true, FinishTime = DateTime.Now });
                // A suite serialized without nodes; the parser must still report the other entry's
                // node.
                byte[] json = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(new[] { new DiagnosticSuite { Name = "Empty", DisplayName = "Empty" } }));
                zip.PutNextEntry(new ZipEntry("ADResults\\second.json"));
                zip.Write(json, 0, json.Length);
            }

            DiagnosticsFileParser.Report report = DiagnosticsFileParser.AnalyzeDiagnosticsFile(zipFile, 5);

            Assert.Equal(new[] { "Database" }, report.Issues.Select(i => i.Name));
        }

        [Fact]
        public void ReportIsNullForAFileThatIsNoZip()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "no zip");
            // A file that is not a zip gives a null report rather than an exception.
            Assert.Null(DiagnosticsFileParser.AnalyzeDiagnosticsFile(file, 5));
        }

        private static void AddResults(ZipOutputStream zip, string name, params DiagnosticNode[] nodes)
        {
            var suites = new List<DiagnosticSuite> { new DiagnosticSuite { Name = "Suite", DisplayName = "Suite", DiagnosticNodes = nodes.ToList() } };
            byte[] json = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(suites));
            zip.PutNextEntry(new ZipEntry(name));
            zip.Write(json, 0, json.Length);
        }
    }
}
