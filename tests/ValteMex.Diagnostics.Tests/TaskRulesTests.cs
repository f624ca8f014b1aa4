/*
 * Checks how DiagnosticsEngine reads the task rules in the Data/Rules folder beside the test
 * binaries: which groups and tasks it keeps, what RunTasks writes into the output zip, and which
 * zip paths it refuses. Each test builds its own engine inside a using block, so the rules folder
 * is the only thing the tests share.
 */
using System;
using System.IO;
using System.Linq;
using ValteMex.Diagnostics.Model;
using Xunit;

namespace ValteMex.Diagnostics.Tests
{
    public class TaskRulesTests
    {
        /// <summary>
        /// Resolved against the app domain's base directory rather than the working directory, so
        /// the rule files must be copied next to the test assembly.
        /// </summary>
        private static readonly string RulesFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Rules");

        [Fact]
        public void GroupsOfOneDescriptionAreMergedAndBrokenOrUnknownTasksLeftOut()
        {
            using (var engine = new DiagnosticsEngine(new DirectoryInfo(RulesFolder)))
            {
                // Assert.Single both checks that exactly one group exists and returns it; the task
                // descriptions are then compared in the order the group yields them.
                ITaskGroup group = Assert.Single(engine.Groups);
                Assert.Equal("Rules", group.Description);
                Assert.Equal(new[] { "Final", "Logs twice a", "Logs twice b", "Unselected" }, group.Tasks.Select(t => t.Description));

                ITask unselected = group.Tasks.Single(t => t.Description == "Unselected");
                Assert.False(unselected.ShouldExecute);
                Assert.Equal(new[] { "Configuration Files", "Log Files" }, unselected.Categories);
                Assert.True(group.Tasks.Single(t => t.Description == "Final").IsFinal);
                // Four tasks are listed but the total is expected to be 3, so one listed task is
                // left out of the count.
                Assert.Equal(3, engine.TotalTaskCount);
            }
        }

        [Fact]
        public void ZipHoldsEachEntryOnceAndNothingOfUnselectedTasks()
        {
            string zipFile = Path.Combine(Path.GetTempPath(), "ValteMexDiagnosticsTests", "rules.zip");
            using (var engine = new DiagnosticsEngine(new DirectoryInfo(RulesFolder)))
            {
                engine.OutputZipFile = zipFile;
                engine.RunTasks(5);
            }

            var entries = DiagnosticsEngineTests.ReadEntries(zipFile);
            // Both "Logs twice" tasks are expected to add Logs/a.log only once, and the unselected
            // task nothing; ordinal sorting keeps the comparison independent of the order entries
            // sit in the zip.
            Assert.Equal(new[] { Path.Combine("Logs", "a.log"), "final.txt" }, entries.Keys.OrderBy(k => k, StringComparer.Ordinal));
        }

        [Fact]
        public void ZipPathWithoutFolderIsRejected()
        {
            using (var engine = new DiagnosticsEngine(new DirectoryInfo(RulesFolder)))
            {
                // A bare file name has no folder part; the ArgumentException is expected from
                // RunTasks, not from setting the property.
                engine.OutputZipFile = "diagnostics.zip";
                Assert.Throws<ArgumentException>(() => engine.RunTasks(5));
            }
        }
    }
}
