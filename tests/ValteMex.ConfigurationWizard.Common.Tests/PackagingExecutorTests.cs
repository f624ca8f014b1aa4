/*
 * Tests the packaging steps against an installation built under a fresh temporary folder for each
 * test instance. The constructor writes roots files, which name required and conflicted package
 * ids, and a repository of package folders, each with a Package.xml and optional Website files. It
 * also clears the registry key the executor reads. UpdateSystem resolves the roots into the
 * installed set it records in Packages/CurrentState.xml, and each test calls it before the
 * website, database or menu item steps. Registry values set inside a test switch a feature on or
 * change which steps reach the database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Win32;
using ValteMex.ConfigurationWizard.Common.DAL;
using ValteMex.ConfigurationWizard.Common.Packaging;
using ValteMex.Packaging.Contract.PostActions.MenuItems;
using ValteMex.Packaging.Core.PostActions.MenuItems;
using Xunit;

namespace ValteMex.ConfigurationWizard.Common.Tests
{
    /// <summary>
    /// The packaging steps on an installation laid out in a folder of the test's own (roots and package files), with a
    /// registry of the test's own.
    /// </summary>
    public class PackagingExecutorTests
    {
        /// <summary>
        /// Fixed menu item ids shared by Core's Package.xml and the fake MenuItems and MenuBars
        /// tables, so seeded rows line up with the package's items; HomeItem serves only as the
        /// insert-after anchor and as a menu bar row.
        /// </summary>
        private static readonly Guid SummaryItem = new Guid("6E5E3F37-0C11-4F4B-9A76-1C3D0D1D7D21");
        private static readonly Guid NodesItem = new Guid("0A0F1E5B-3C55-4E09-A7C4-98D1C1B8E2F0");
        private static readonly Guid HomeItem = new Guid("A9BD70DA-80F3-4BE7-A395-7315B23D6DEC");

        /// <summary>
        /// xUnit creates one class instance per test, so each test gets its own folder and no
        /// installed state on disk is shared between tests.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), "PackagingExecutorTests", Guid.NewGuid().ToString("N"));
        private readonly Host host;

        static PackagingExecutorTests()
        {
            // On Mono this variable selects the file that holds the emulated registry; setting it
            // in the static constructor makes it take effect before the first registry access.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "ValteMex.ConfigurationWizard.Common.Tests.registry"));
        }

        public PackagingExecutorTests()
        {
            // Removes the whole product key left by an earlier test (false means no error if it is
            // absent), so features and the Configuration value start unset.
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\ValteMex", false);
            // The application path is root/Orion, and Write puts the roots and the repository
            // under its Packages folder, where the executor looks for them.
            host = new Host(Path.Combine(root, "Orion"));
            host.Website.Folder = Path.Combine(root, "Website");
            // Requires Npm.Web and Reports and marks Legacy as conflicted; the first test expects
            // Reports to stay out while its feature is off.
            Write("Roots/Npm.roots", "<Roots><Required Id='Npm.Web' /><Required Id='Reports' /><Conflicted Id='Legacy' /></Roots>");
            // Core carries a database block with a BeforeAction and two menu items; only Nodes has
            // an assignment rule, placing it on the Admin bar after HomeItem.
            Write("Repository/Core/Package.xml", @"<Package Id='Core' Version='1.0'>
  <Database Id='5D1C0F43-7E0B-4C6A-9C3B-2B5E1A0D9F11' Order='1'><BeforeAction>create table Core_Settings (Name nvarchar(50))</BeforeAction></Database>
  <MenuItem Id='" + SummaryItem + @"' Name='Summary' Description='All nodes' Action='/Orion/Summary.aspx' />
  <MenuItem Id='" + NodesItem + @"' Name='Nodes' Description='Node list' Action='/Orion/Nodes.aspx'>
    <AssignmentRule MenuBarName='Admin' InsertAfter='" + HomeItem + @"' />
  </MenuItem>
</Package>");
            Write("Repository/Core/Website/Orion/Core.css", "body {}");
            // Npm.Web exists as 1.0, with Old.aspx, and as 2.0, with Summary.aspx and a dependency
            // on Core; the tests expect only 2.0 and its files to be used.
            Write("Repository/Npm.Web.1/Package.xml", "<Package Id='Npm.Web' Version='1.0' />");
            Write("Repository/Npm.Web.1/Website/Orion/NPM/Old.aspx", "old");
            Write("Repository/Npm.Web.2/Package.xml", "<Package Id='Npm.Web' Version='2.0'><Dependency Id='Core' /></Package>");
            Write("Repository/Npm.Web.2/Website/Orion/NPM/Summary.aspx", "summary");
            // Reports is tied to a feature named Reports, which the second test switches on
            // through the Features registry key.
            Write("Repository/Reports/Package.xml", "<Package Id='Reports' Version='1.0' Feature='Reports' />");
            Write("Repository/Legacy/Package.xml", "<Package Id='Legacy' Version='1.0' />");
        }

        /// <summary>
        /// File where UpdateSystem records the installed packages; InstalledPackages and the menu
        /// item test both read it.
        /// </summary>
        private string StateFile
        {
            get { return Path.Combine(root, "Orion", "Packages", "CurrentState.xml"); }
        }

        [Fact]
        public void UpdateSystem_InstallsTheRequiredPackagesInTheirHighestVersion_AndTheWebsiteStepCopiesTheirFiles()
        {
            var executor = new PackagingExecutor();

            // The check is true before the first run and false once the recorded state matches the
            // roots.
            Assert.True(executor.IsUpdateSystemNeeded(host));
            executor.UpdateSystem(host);
            Assert.False(executor.IsUpdateSystemNeeded(host));

            // Dependencies come first; the feature's package stays out while the feature is off.
            Assert.Equal(new[] { "Core 1.0", "Npm.Web 2.0" }, InstalledPackages());
            // Returns true here, where no precompiled folder is set; the third test gets false
            // once one is set.
            Assert.True(executor.UpdateWebsite(host));
            Assert.True(File.Exists(Path.Combine(host.Website.Folder, "Orion", "Core.css")));
            Assert.Equal("summary", File.ReadAllText(Path.Combine(host.Website.Folder, "Orion", "NPM", "Summary.aspx")));
            // Old.aspx belongs only to Npm.Web 1.0, so its absence shows the older version's files
            // are not copied.
            Assert.False(File.Exists(Path.Combine(host.Website.Folder, "Orion", "NPM", "Old.aspx")));
        }

        [Fact]
        public void UpdateSystem_TakesAFeaturePackageWhileItsFeatureIsOn_AndRefusesAConflictingPackage()
        {
            // Setting Features\Reports to 1 switches the feature on, which lets the Reports
            // package into the installed set.
            using (RegistryKey features = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\ValteMex\Orion\Features"))
            {
                features.SetValue("Reports", 1);
            }
            new PackagingExecutor().UpdateSystem(host);
            Assert.Contains("Reports 1.0", InstalledPackages());

            // A second roots file now requires Legacy, which Npm.roots lists as conflicted, so
            // resolution must fail with InvalidOperationException.
            Write("Roots/Legacy.roots", "<Roots><Required Id='Legacy' /></Roots>");
            Assert.Throws<InvalidOperationException>(() => new PackagingExecutor().UpdateSystem(host));
        }

        [Fact]
        public void UpdateWebsite_RemovesTheFilesANewVersionNoLongerHas_AndFailsAPrecompiledWebsiteWithoutPrecompiledFiles()
        {
            var executor = new PackagingExecutor();
            executor.UpdateSystem(host);
            executor.UpdateWebsite(host);

            // Version 3.0 drops Summary.aspx and adds Nodes.aspx; after the next UpdateSystem the
            // website step must remove the file the new version no longer has.
            Write("Repository/Npm.Web.3/Package.xml", "<Package Id='Npm.Web' Version='3.0'><Dependency Id='Core' /></Package>");
            Write("Repository/Npm.Web.3/Website/Orion/NPM/Nodes.aspx", "nodes");
            executor.UpdateSystem(host);
            // The precompiled folder is set but never created, so UpdateWebsite reports false, yet
            // the assertions below show it still updated the website files.
            host.Website.PrecompiledFolder = Path.Combine(root, "Precompiled");

            Assert.False(executor.UpdateWebsite(host));
            Assert.True(File.Exists(Path.Combine(host.Website.Folder, "Orion", "NPM", "Nodes.aspx")));
            Assert.False(File.Exists(Path.Combine(host.Website.Folder, "Orion", "NPM", "Summary.aspx")));
            Assert.True(File.Exists(Path.Combine(host.Website.Folder, "Orion", "Core.css")));
        }

        [Fact]
        public void DatabaseAndMenuItemSteps_RunOnTheMainPollerOnly_UpToTheDatabase()
        {
            var executor = new PackagingExecutor();
            executor.UpdateSystem(host);
            // Before any Configuration value exists, both steps complete without throwing.
            executor.UpdateDatabase(host);
            executor.UpdateMenuItems(host);

            // With Configuration set to FULL, both steps go on to the configured server, and the
            // test expects each to throw SqlException from that attempt.
            using (RegistryKey core = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\ValteMex\Orion\Core"))
            {
                core.SetValue("Configuration", "FULL");
            }
            Assert.Throws<SqlException>(() => executor.UpdateDatabase(host));
            Assert.Throws<SqlException>(() => executor.UpdateMenuItems(host));
        }

        [Fact]
        public void MenuItems_UpdatesAChangedItem_AndPlacesANewOneAfterItsAnchor()
        {
            new PackagingExecutor().UpdateSystem(host);
            // The test seeds the fake database's Tables and later reads the parameters of executed
            // commands back through Rows, keyed by command text.
            var database = new FakeDatabase();
            var items = new DataTable();
            items.Columns.Add("MenuItemID", typeof(int));
            items.Columns.Add("Title");
            items.Columns.Add("Link");
            items.Columns.Add("System");
            items.Columns.Add("NewWindow");
            items.Columns.Add("Description");
            items.Columns.Add("GUID", typeof(Guid));
            // An existing row for SummaryItem with an old title; the package names the item
            // Summary, so exactly one UPDATE carrying the new title is expected.
            items.Rows.Add(7, "Old summary", "/Orion/Summary.aspx", "Y", "N", "All nodes", SummaryItem);
            database.Tables["MenuItems"] = items;
            var bars = new DataTable();
            bars.Columns.Add("GUID", typeof(Guid));
            bars.Columns.Add("Position", typeof(int));
            // HomeItem sits at position 4 on its bar, so the new item placed after it is expected
            // at position 5.
            bars.Rows.Add(HomeItem, 4);
            database.Tables["MenuBars"] = bars;
            // The executor is internal: the packaging executor creates it over the product's database.
            var executor = (IMenuItemsExecutor)Activator.CreateInstance(
                typeof(PackagingExecutor).Assembly.GetType("ValteMex.ConfigurationWizard.Common.Packaging.MenuItemsExecutor"), new MenuItemsDAL(database));

            // Runs the menu item update from the state UpdateSystem wrote, with committed and
            // prepared files of the test's own and an empty variable map.
            new MenuItemsManager().UpdateMenuItems(UpdateMenuItemsContext.CreateDefault(StateFile,
                Path.Combine(root, "Committed.xml"), Path.Combine(root, "Prepared.xml"), new Dictionary<string, string>(), executor));

            Assert.Equal("Summary", database.Rows("UPDATE [dbo].[MenuItems]").Single()["@Title"]);
            Assert.Equal(NodesItem, database.Rows("INSERT INTO [dbo].[MenuItems]").Single()["@Guid"]);
            // The new item reaches the Admin bar through one call of the stored procedure,
            // carrying the bar name, the inserted item's id and the position after the anchor.
            Dictionary<string, object> assignment = database.Rows("swsp_AddMenuItemtoMenuBar").Single();
            Assert.Equal("Admin", assignment["@menuBar"]);
            Assert.Equal(100, assignment["@menuItemId"]);
            Assert.Equal(5, assignment["@position"]);
        }

        private string[] InstalledPackages()
        {
            // Formats each Package element as "Id Version" in the order the state file lists them;
            // the first test relies on that order putting dependencies first.
            return XDocument.Load(StateFile).Root.Elements("Package").Select(p => (string)p.Attribute("Id") + " " + (string)p.Attribute("Version")).ToArray();
        }

        private void Write(string packagesFile, string text)
        {
            // Every test file lives under root/Orion/Packages; the directory is created first
            // because File.WriteAllText does not create missing folders.
            string file = Path.Combine(root, "Orion", "Packages", packagesFile);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, text);
        }

        /// <summary>
        /// Supplies the application path, SQL database settings and a website whose folders the
        /// tests set; the other sections are null, and the failure checks report nothing.
        /// </summary>
        private class Host : IHostInfo
        {
            public Host(string applicationPath) { ApplicationPath = applicationPath; }
            /// <summary>
            /// SQL security on the local machine; the database test expects connection attempts
            /// made with these settings to fail.
            /// </summary>
            public IDatabaseInfo Database { get; } = new DatabaseInfo { ServerName = "127.0.0.1", DatabaseName = "Orion", User = "sa", UserPassword = "", UseSQLSecurity = true };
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

        /// <summary>
        /// A settable IDatabaseInfo in which UserDisplayName mirrors User.
        /// </summary>
        private class DatabaseInfo : IDatabaseInfo
        {
            public bool CreateNewDatabase { get; set; }
            public bool UseSQLSecurity { get; set; }
            public bool UseExistingSqlAccount { get; set; }
            public string DatabaseName { get; set; }
            public string DatabasePath { get; set; }
            public string ServerName { get; set; }
            public string InstanceName { get; set; }
            public string UserPassword { get; set; }
            public string User { get; set; }
            public string UserDisplayName { get { return User; } }
            public string Account { get; set; }
            public string AccountPassword { get; set; }
            public bool NeedSQLServerSecurity { get; set; }
            public bool NeedToChangeSAPassword { get; set; }
            public string SAPassword { get; set; }
            public bool AddServiceDependencies { get; set; }
            public bool RemoveServiceDependencies { get; set; }
            public string FailureInfo { get; set; }
            public string RecoverableFailureInfo { get; set; }
            public bool EncryptConnection { get; set; }
        }
    }
}
