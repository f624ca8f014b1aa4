/*
 * These tests cover the LogAdjuster tool in two ways. Inside the process they build a LogWindow
 * and drive its private handlers and its grid through reflection; as a separate process they run
 * the tool under mono. Each test gets a fresh temporary folder filled from the Data folder. The
 * constructor makes that folder the current directory and resets the static CommandLineData, and
 * Dispose restores the directory and deletes the folder. Assertions read the resulting values back
 * from the log4net file by XPath. Tests run one at a time because they change the process-wide
 * current directory and statics.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using LogAdjuster;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LogAdjuster.Tests
{
    /// <summary>
    /// Each test works in its own folder holding a log4net config and, one level down, the definitions file that
    /// points at it, as the tool finds them from the current directory.
    /// </summary>
    public class LogAdjusterTests : IDisposable
    {
        private static readonly string dataDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data");
        private readonly string workDir = Path.Combine(Path.GetTempPath(), "logadjuster-" + Guid.NewGuid().ToString("N"));
        private readonly string oldDir = Environment.CurrentDirectory;

        public LogAdjusterTests()
        {
            Directory.CreateDirectory(Path.Combine(workDir, "sub"));
            File.Copy(Path.Combine(dataDir, "JobEngine.log4net"), Log4NetFile);
            File.Copy(Path.Combine(dataDir, "DemoLogConfigurations.xml"), Path.Combine(workDir, "sub", "DemoLogConfigurations.xml"));
            File.Copy(Path.Combine(dataDir, "settings.xml"), Path.Combine(workDir, "settings.xml"));
            // This sets a process-wide variable to this test's folder. Dispose never clears it, so
            // each new test's constructor overwrites it.
            Environment.SetEnvironmentVariable("LOGADJUSTER_TEST_DIR", workDir);
            Environment.CurrentDirectory = workDir;
            // CommandLineData holds statics that outlive a test, so they are reset so that no user
            // config file or no-UI flag carries over from an earlier test.
            CommandLineData.UserConfigFileName = null;
            CommandLineData.DontShowUI = false;
        }

        public void Dispose()
        {
            // The old directory is restored before the folder that is current is deleted.
            Environment.CurrentDirectory = oldDir;
            Directory.Delete(workDir, true);
        }

        private string Log4NetFile => Path.Combine(workDir, "JobEngine.log4net");

        /// <summary>
        /// The file is loaded anew on each call so it shows what the window or the process wrote.
        /// When the XPath matches nothing, the cast yields null and GetAttribute throws
        /// NullReferenceException.
        /// </summary>
        private string Value(string xpath)
        {
            var doc = new XmlDocument();
            doc.Load(Log4NetFile);
            return ((XmlElement)doc.SelectSingleNode(xpath)).GetAttribute("value");
        }

        /// <summary>
        /// Finds a private instance method by name; an overloaded name would throw
        /// AmbiguousMatchException. Exceptions thrown by the method arrive wrapped in
        /// TargetInvocationException.
        /// </summary>
        private static object Call(LogWindow window, string method, params object[] args)
        {
            return typeof(LogWindow).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(window, args);
        }

        /// <summary>
        /// The private cGrids panel holds one grid per product, named after it. The Controls
        /// indexer returns null for an unknown name, which the duplicate-definition test relies on.
        /// </summary>
        private static DataGridView Grid(LogWindow window, string product)
        {
            var panel = (TableLayoutPanel)typeof(LogWindow).GetField("cGrids", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(window);
            return (DataGridView)panel.Controls[product];
        }

        [Fact]
        public void WindowShowsEachDefinedLogWithItsCurrentValues()
        {
            using (var window = new LogWindow())
            {
                // The expected rows and values come from the JobEngine.log4net and
                // DemoLogConfigurations.xml files copied from Data.
                var rows = Grid(window, "JobEngine").Rows.Cast<DataGridViewRow>().ToList();

                Assert.Equal(new[] { "Job Engine", "Trace" }, rows.Select(r => (string)r.Cells["Name"].Value));
                Assert.Equal(new[] { "INFO", "WARN" }, rows.Select(r => (string)r.Cells["Control"].Value));
                Assert.Equal("10MB", rows[0].Cells["MaximumFileSize"].Value);
                Assert.Equal("5", rows[0].Cells["MaxSizeRollBackups"].Value);
            }
        }

        [Fact]
        public void ApplyWritesTheEditedLevelSizeAndBackupsToTheLog4NetFile()
        {
            using (var window = new LogWindow())
            {
                window.Show();
                var grid = Grid(window, "JobEngine");
                Edit(grid, "MaximumFileSize", "64MB");
                Edit(grid, "MaxSizeRollBackups", "17");
                // Under Mono the first edit of a level cell ends at once, as a user's first click there does.
                grid.CurrentCell = grid["Control", 1];
                Edit(grid, "Control", "ERROR");
                // The handler is called with a null sender; the file is checked only after the
                // window is disposed.
                Call(window, "BtnOkClick", null, EventArgs.Empty);
            }

            Assert.Equal("ERROR", Value("/configuration/log4net/logger[@name='Trace']/level"));
            // Row 0 keeps INFO at the root, so only the edited row's level was written.
            Assert.Equal("INFO", Value("/configuration/log4net/root/level"));
            Assert.Equal("64MB", Value("/configuration/log4net/appender/maximumFileSize"));
            Assert.Equal("17", Value("/configuration/log4net/appender/maxSizeRollBackups"));
        }

        /// <summary>
        /// This always edits row 1, the grid's second log. A combo-box editor takes the value
        /// through SelectedValue, so the value must match an item's value. Any other editor takes
        /// plain text, and EndEdit commits it to the cell.
        /// </summary>
        private static void Edit(DataGridView grid, string column, string value)
        {
            grid.CurrentCell = grid[column, 1];
            grid.BeginEdit(true);
            var combo = grid.EditingControl as ComboBox;
            if (combo != null)
            {
                combo.SelectedValue = value;
            }
            else
            {
                grid.EditingControl.Text = value;
            }
            grid.EndEdit();
        }

        [Fact]
        public void DefaultsAreSnapshottedOnFirstRunAndResetRestoresThem()
        {
            using (var window = new LogWindow())
            {
                // Building the window alone writes the snapshot, before any button is clicked.
                Assert.True(File.Exists(Path.Combine(workDir, "logadjuster.defaults.xml")));

                // Row 0 is the log whose level sits at the root node, as the next assertion shows.
                Call(window, "UpdateLogLevel", 0, "OFF");
                Call(window, "BtnOkClick", null, EventArgs.Empty);
                Assert.Equal("OFF", Value("/configuration/log4net/root/level"));

                // Reset followed by OK writes the snapshot back: INFO at the root and WARN for
                // Trace, the values before the change.
                Call(window, "BtnResetClick", null, EventArgs.Empty);
                Call(window, "BtnOkClick", null, EventArgs.Empty);
            }

            Assert.Equal("INFO", Value("/configuration/log4net/root/level"));
            Assert.Equal("WARN", Value("/configuration/log4net/logger[@name='Trace']/level"));
        }

        [Fact]
        public void SetAsDefaultReplacesTheSnapshot()
        {
            using (var window = new LogWindow())
            {
                Call(window, "UpdateLogLevel", 0, "DEBUG");
                Call(window, "BtnSetToDefaultClick", null, EventArgs.Empty);
            }

            // The snapshot now holds DEBUG, but the log4net file keeps INFO because OK was never
            // called.
            Assert.Contains("<LogLevel>DEBUG</LogLevel>", File.ReadAllText(Path.Combine(workDir, "logadjuster.defaults.xml")));
            Assert.Equal("INFO", Value("/configuration/log4net/root/level"));
        }

        [Fact]
        public void DuplicateDefinitionsAndMissingConfigFilesAreSkipped()
        {
            // The same definitions are now found twice, once in the work folder and once in sub.
            File.Copy(Path.Combine(workDir, "sub", "DemoLogConfigurations.xml"), Path.Combine(workDir, "CopyLogConfigurations.xml"));
            // This definition points at a config file that does not exist, so the tool should
            // build no grid for it.
            File.WriteAllText(Path.Combine(workDir, "sub", "GoneLogConfigurations.xml"),
                "<ArrayOfLogConfig><LogConfig Product=\"Gone\"><ConfigFilePath>/nonexistent/x.config</ConfigFilePath>" +
                "<ConfigLevelXPath>/configuration/log4net/root/level</ConfigLevelXPath><LogName>Gone</LogName></LogConfig></ArrayOfLogConfig>");

            using (var window = new LogWindow())
            {
                // The grid has two rows, not four, so the duplicate file added nothing.
                Assert.Equal(2, Grid(window, "JobEngine").Rows.Count);
                Assert.Null(Grid(window, "Gone"));
            }
        }

        [Fact]
        public void UseAppliesTheSettingsFileWithoutAWindowAndQuestionMarkPrintsUsage()
        {
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LogAdjuster.exe");

            // The relative file name is resolved against workDir, the process's working directory,
            // and no window is involved. Exit code 0 means success.
            var use = Run(exe, "/Use settings.xml");
            Assert.Equal(0, use.ExitCode);
            Assert.Equal("DEBUG", Value("/configuration/log4net/root/level"));
            Assert.Equal("20MB", Value("/configuration/log4net/appender/maximumFileSize"));
            Assert.Equal("7", Value("/configuration/log4net/appender/maxSizeRollBackups"));
            Assert.Equal("WARN", Value("/configuration/log4net/logger[@name='Trace']/level"));

            var help = Run(exe, "/?");
            // Help gives its own exit code and prints the usage text to standard output.
            Assert.Equal((int)ExitCode.HelpDisplayed, help.ExitCode);
            Assert.Contains("/Use fileName.xml", help.StandardOutput.ReadToEnd());
        }

        /// <summary>
        /// The exe path is quoted for mono. The wait is capped at 60 seconds and its result is
        /// ignored, so reading ExitCode on a process still running throws
        /// InvalidOperationException.
        /// </summary>
        private Process Run(string exe, string arguments)
        {
            var start = new ProcessStartInfo("mono", "\"" + exe + "\" " + arguments)
            {
                WorkingDirectory = workDir,
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            var process = Process.Start(start);
            process.WaitForExit(60000);
            return process;
        }

        [Fact]
        public void ParsersNormaliseKnownValuesAndRejectOthers()
        {
            // The level parser is case-sensitive: "DEBUG" passes and "debug" throws
            // ArgumentException. Its visible values come in a fixed order, and its default pairs
            // the key DEBUG with the display text "Debug".
            var levels = ValueParserFactory.CreateInstance(ValueParserFactory.LogLevelParserKey);
            Assert.Equal("DEBUG", levels.Parse("DEBUG"));
            Assert.Throws<ArgumentException>(() => levels.Parse("debug"));
            Assert.Equal(new[] { "OFF", "VERBOSE", "TRACE", "DEBUG", "INFO", "WARN", "ERROR", "ALL" }, levels.VisibleValues.Select(v => v.Key));
            Assert.Equal(new KeyValuePair<string, string>("DEBUG", "Debug"), levels.DefaultValue);

            // The boolean parser trims and normalises " true " to "True", rejects "yes" with
            // FormatException and defaults to False.
            var booleans = ValueParserFactory.CreateInstance(ValueParserFactory.BooleanParserKey);
            Assert.Equal("True", booleans.Parse(" true "));
            Assert.Throws<FormatException>(() => booleans.Parse("yes"));
            Assert.Equal(new KeyValuePair<string, string>("False", "False"), booleans.DefaultValue);

            // An unregistered parser key throws KeyNotFoundException.
            Assert.Throws<KeyNotFoundException>(() => ValueParserFactory.CreateInstance("NoSuchParser"));
        }
    }
}
