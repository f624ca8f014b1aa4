/*
 * Tests the configuration wizard's plug-in helpers against a throwaway installation. Each test
 * gets its own temp root with an Orion application folder and a website folder, plus a Mono
 * registry file under the temp path. In that registry, NPM is recorded as installed at version
 * 12.0. The constructor rebuilds the registry subtree before each test, so a value written by one
 * test, such as Core's Configuration, does not leak into the next. Progress and log callbacks are
 * discarded throughout.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Win32;
using ValteMex.ConfigurationWizard.Common;
using ValteMex.ConfigurationWizard.Plugin.Common;
using MenuItem = ValteMex.ConfigurationWizard.Plugin.Common.MenuItem;
using Xunit;

namespace ValteMex.ConfigurationWizard.Tests
{
    /// <summary>
    /// The plug-in helpers on an installation of the test's own: its folder, its website and a registry where the
    /// NPM module is installed.
    /// </summary>
    public class ConfigurationWizardTests
    {
        /// <summary>
        /// These no-op callbacks let the helpers run without a UI or log sink.
        /// </summary>
        private static readonly ConfigurationProgressDelegate NoProgress = (message, step, total) => { };
        private static readonly ConfigurationLogDelegate NoLog = (message, type) => { };

        /// <summary>
        /// A new GUID folder for each test instance keeps files from different tests apart.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), "ConfigurationWizardTests", Guid.NewGuid().ToString("N"));
        private readonly Host host;

        static ConfigurationWizardTests()
        {
            // Set in the static constructor, before this class touches Registry, so Mono keeps the
            // registry in this temp file rather than the machine's own.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "ValteMex.ConfigurationWizard.Tests.registry"));
        }

        public ConfigurationWizardTests()
        {
            // Passing false means a missing subtree, as on the first run, does not throw.
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\ValteMex", false);
            using (RegistryKey npm = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\ValteMex\Orion\NPM"))
            {
                // Only NPM is marked as installed, which the navigation migration test relies on.
                npm.SetValue("Version", "12.0");
            }
            host = new Host(Path.Combine(root, "Orion"));
            host.Website.Folder = Path.Combine(root, "Website");
            Directory.CreateDirectory(host.Website.Folder);
        }

        [Fact]
        public void DBConfigProcessor_SplitsTheScriptOnGoLines_WithoutComments_AndWithTheOwnerSet()
        {
            var connection = new RecordingConnection();

            // Upgrade.sql is read from the Data folder of the build output. The test expects three
            // batches split at GO lines, with block and inline comments removed and dbo set as
            // owner on the created table.
            Assert.True(DBConfigProcessor.Process(connection, NoProgress, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Upgrade.sql"), NoLog));

            Assert.Equal(3, connection.Executed.Count);
            Assert.Contains("create table dbo.Module_Settings (Name", connection.Executed[0]);
            Assert.DoesNotContain("Views of the module", connection.Executed[0]);
            Assert.Contains("create view [dbo].[Module_View] as", connection.Executed[1]);
            Assert.Contains("insert into Module_Settings values ('Version', '1.0')", connection.Executed[2]);
            Assert.DoesNotContain("inline comment", connection.Executed[2]);
        }

        [Fact]
        public void DBConfigProcessor_AMissingScriptFailsTheStep()
        {
            // A missing script throws ConfigurationException rather than returning false.
            Assert.Throws<ConfigurationException>(() => DBConfigProcessor.Process(new RecordingConnection(), NoProgress, "/nonexistent/Upgrade.sql", NoLog));
        }

        [Fact]
        public void DefineModuleNavigation_RunsUpToTheDatabase()
        {
            IList<MenuItem> items = new List<MenuItem> { new MenuItem("Summary", "/Orion/NPM/Summary.aspx", "NPM summary", new Guid("6E5E3F37-0C11-4F4B-9A76-1C3D0D1D7D21")) };

            // No database is set up for this test, so a SqlException shows the method got as far
            // as opening its SQL connection.
            Assert.Throws<SqlException>(() => ModuleHelper.DefineModuleNavigation("NPM", items, 3, NoLog));
        }

        [Fact]
        public void MigrateModulesNavigation_LinksTheSettingsOfTheInstalledKnownModulesOnly()
        {
            // The sitemap starts with only a VIM settings link, and VIM is not installed in the
            // test registry.
            XNamespace sm = "http://schemas.microsoft.com/AspNet/SiteMap-File-1.0";
            string sitemap = Path.Combine(host.Website.Folder, "Admin.sitemap");
            new XDocument(new XElement(sm + "siteMap", new XElement(sm + "siteMapNode", new XAttribute("title", "Admin"),
                new XElement(sm + "siteMapNode", new XAttribute("title", "Settings"),
                    new XElement(sm + "siteMapNode", new XAttribute("title", "Virtualization Settings"), new XAttribute("url", "/Orion/VIM/Admin/Settings.aspx")))))).Save(sitemap);

            ModuleHelper.MigrateModulesNavigation(host, NoLog, false);

            XElement settings = XDocument.Load(sitemap).Descendants(sm + "siteMapNode").Single(n => (string)n.Attribute("title") == "Settings");
            // An exact match means the VIM link was dropped and the link for the installed NPM
            // module was added.
            Assert.Equal(new[] { "/Orion/NPM/Admin/Settings.aspx" }, settings.Elements().Select(n => (string)n.Attribute("url")).ToArray());
        }

        [Fact]
        public void ConfigureWebsite_UnpacksTheModuleWebsite_RemovesListedFiles_AndAddsMissingWebSettings()
        {
            string websites = Path.Combine(host.ApplicationPath, "WebSites");
            Directory.CreateDirectory(websites);
            using (ZipArchive zip = ZipFile.Open(Path.Combine(websites, "NPM.zip"), ZipArchiveMode.Create))
            using (var writer = new StreamWriter(zip.CreateEntry("Orion/NPM/Summary.aspx").Open()))
            {
                writer.Write("summary");
            }
            // The .delete file lists one website-relative path per line to remove.
            File.WriteAllText(Path.Combine(websites, "NPM.delete"), "Orion/NPM/Old.aspx\n");
            // The module config holds Theme=Dark and Charts=v2, while the site already has
            // Theme=Light. The expected merge keeps Light and adds only the missing Charts.
            File.WriteAllText(Path.Combine(websites, "NPM.config"), "<configuration><appSettings><add key='Theme' value='Dark' /><add key='Charts' value='v2' /></appSettings></configuration>");
            File.WriteAllText(Path.Combine(host.Website.Folder, "web.config"), "<configuration><appSettings><add key='Theme' value='Light' /></appSettings></configuration>");
            Directory.CreateDirectory(Path.Combine(host.Website.Folder, "Orion", "NPM"));
            File.WriteAllText(Path.Combine(host.Website.Folder, "Orion", "NPM", "Old.aspx"), "old");

            // The zip path has no leading slash while the config and delete paths do; the test
            // expects all three to be found under ApplicationPath.
            ModuleHelper.ConfigureWebsite(host, NoProgress, NoLog, "NPM", "WebSites/NPM.zip", "/WebSites/NPM.config", "/WebSites/NPM.delete");

            Assert.Equal("summary", File.ReadAllText(Path.Combine(host.Website.Folder, "Orion", "NPM", "Summary.aspx")));
            Assert.False(File.Exists(Path.Combine(host.Website.Folder, "Orion", "NPM", "Old.aspx")));
            var settings = XDocument.Load(Path.Combine(host.Website.Folder, "web.config")).Descendants("add").ToDictionary(e => (string)e.Attribute("key"), e => (string)e.Attribute("value"));
            Assert.Equal("Light", settings["Theme"]);
            Assert.Equal("v2", settings["Charts"]);
        }

        [Fact]
        public void ConfigurePrecompiledWebsite_AnArchiveThatCannotBeUnpackedLeavesTheRegularDeploymentToRun()
        {
            // This sets Core's Configuration to UNIFIEDMANAGER, the registry state this test pairs
            // with a uim.website.zip archive.
            using (RegistryKey core = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\ValteMex\Orion\Core"))
            {
                core.SetValue("Configuration", "UNIFIEDMANAGER");
            }
            string websites = Path.Combine(host.ApplicationPath, "WebSites");
            Directory.CreateDirectory(websites);
            // 1000 zero bytes are not a readable zip archive, so unpacking fails and the helper
            // returns false.
            File.WriteAllBytes(Path.Combine(websites, "uim.website.zip"), new byte[1000]);

            Assert.False(ModuleHelper.ConfigurePrecompiledWebsite(host, NoProgress, NoLog));
        }

        /// <summary>
        /// A minimal host in which only ApplicationPath, Website and Plugins carry values. The
        /// other info objects are null and failure info always reads as empty.
        /// </summary>
        private class Host : IOrionConfigHost, IHostInfo
        {
            public Host(string applicationPath) { ApplicationPath = applicationPath; }
            public IHostInfo Info { get { return this; } }
            public OrionConfigPluginList Plugins { get; } = new OrionConfigPluginList();
            public IDatabaseInfo Database { get { return null; } }
            public IServicesInfo Services { get { return null; } }
            public IWebsiteInfo Website { get; } = new WebsiteInfo();
            public IPermissionInfo Permissions { get { return null; } }
            public IHighAvailabilityInfo HighAvailability { get { return null; } }
            public ISummaryInfo Summary { get { return null; } }
            public bool ReconfigureDatabase { get; set; }
            public bool ReconfigureWebsite { get; set; }
            public bool ReconfigureServices { get; set; }
            public bool ReconfigurePermissions { get; set; }
            public string ApplicationPath { get; }
            public bool IsFailureInfoEmpty { get { return true; } }
            public bool IsFailureInfoEmptyExcludeNonCriticalPermissions { get { return true; } }
            public string GetCriticalPermissionsResultText() { return string.Empty; }
        }
    }
}
