/*
 * Runs the installer's custom actions against a prepared machine state and checks their return
 * codes and side effects. xUnit builds a fresh instance for each test, and the constructor resets
 * the state: it redirects the registry to a temp file, drops the Wow6432Node subtree, empties the
 * program folders and recreates the data folder. Each test then arranges what it needs with
 * SetVersion (registry) and CreateStore (SQLite store), calls an action with the shared Session,
 * and reads results back with Query or directly from the registry and file system. Parallel runs
 * are disabled because every test uses the same registry file, folders, store path and the static
 * Application.Idle event.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Deployment.WindowsInstaller;
using Microsoft.Win32;
using ValteMex.NTM.Common;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CustomActions.Tests
{
    /// <summary>
    /// The custom actions on an earlier installation laid down in the machine's folders and in a registry of the
    /// test's own; a message box that an action shows is answered with its first button (DISPLAY: Xvfb).
    /// </summary>
    public class CustomActionsTests : IDisposable
    {
        /// <summary>
        /// SetVersion writes the installed version here; with no Version value the database update
        /// returns NotExecuted.
        /// </summary>
        private const string ProductKey = @"SOFTWARE\Wow6432Node\ValteMex\Network Topology Mapper";
        private const string UninstallKey = @"SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall\NTM";
        /// <summary>
        /// CreateStore builds this SQLite file and Query reads it; it lies in the data folder, so
        /// the constructor's folder delete removes it between tests.
        /// </summary>
        private static readonly string Store = Path.Combine(ConfigsLocationHolder.DataFolderPath, "JEv2Storage.db");

        /// <summary>
        /// One session per test instance, passed to every action the test calls.
        /// </summary>
        private readonly Session session = new Session();

        public CustomActionsTests()
        {
            // This must run before the first Registry access, so that every key below goes to a
            // temp file rather than the machine's registry.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "CustomActions.Tests.registry"));
            // The false argument means a missing subtree does not throw. Keys written outside
            // Wow6432Node, such as the credentials and statistics keys, are not cleared here.
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Wow6432Node", false);
            foreach (string folder in new[] { ConfigsLocationHolder.DataFolderPath, ConfigsLocationHolder.ConfigFolderPath, ConfigsLocationHolder.CustomToolsFolder })
            {
                if (Directory.Exists(folder))
                {
                    Directory.Delete(folder, true);
                }
            }
            // The data folder is recreated because SQLite creates the database file but not its
            // folder.
            Directory.CreateDirectory(ConfigsLocationHolder.DataFolderPath);
            // Without a display the message boxes cannot open: the actions then fail where they would show one.
            if (Environment.GetEnvironmentVariable("DISPLAY") != null)
            {
                // Application.Idle fires while a modal message box runs its message loop, so
                // AnswerMessageBox can click the box that an action is waiting on.
                Application.Idle += AnswerMessageBox;
            }
        }

        public void Dispose()
        {
            // Unsubscribing matters because the event is static: a handler left behind would keep
            // this instance alive and also answer boxes in later tests.
            if (Environment.GetEnvironmentVariable("DISPLAY") != null)
            {
                Application.Idle -= AnswerMessageBox;
            }
        }

        [Fact]
        public void ServiceDbAndMachineConfigsUpdate_FromVersion1_UpgradesStoreClearsResultsAndMergesConfigs()
        {
            SetVersion("1.0.0.0");
            CreateStore();
            // A results file that the upgrade from version 1 is expected to delete.
            File.WriteAllText(Path.Combine(ConfigsLocationHolder.DataFolderPath, "Results1.db"), string.Empty);
            Directory.CreateDirectory(ConfigsLocationHolder.ConfigFolderPath);
            // The config starts with AllowedRouteTypes only; the test expects that value kept and
            // AllowedIfTypes added beside it.
            File.WriteAllText(ConfigsLocationHolder.CalculationConfigPath,
                "<CalculationConfiguration><DataProviderConfig><add key=\"AllowedRouteTypes\" value=\"1;3\" /></DataProviderConfig></CalculationConfiguration>");
            File.WriteAllText(ConfigsLocationHolder.RoleConfigFilePath, "<Roles />");

            Assert.Equal(ActionResult.Success, CustomActions.ServiceDbAndMachineConfigsUpdate(session));
            // A second run finds the columns in place and adds none twice.
            Assert.Equal(ActionResult.Success, CustomActions.ServiceDbAndMachineConfigsUpdate(session));

            Assert.Equal(new[] { "JobId", "TimeZone", "Start", "END" }, Query("SELECT name FROM pragma_table_info('ScheduledJob')"));
            // CreateStore put one row in JobResults; the upgrade must leave none.
            Assert.Empty(Query("SELECT JobId FROM JobResults"));
            Assert.False(File.Exists(Path.Combine(ConfigsLocationHolder.DataFolderPath, "Results1.db")));
            var config = new XmlDocument();
            config.Load(ConfigsLocationHolder.CalculationConfigPath);
            Assert.Equal("1;3", config.SelectSingleNode("//add[@key='AllowedRouteTypes']/@value").Value);
            Assert.Equal("6;53;54;62;69;117;135;136", config.SelectSingleNode("//add[@key='AllowedIfTypes']/@value").Value);
        }

        [Fact]
        public void ServiceDbAndMachineConfigsUpdate_FromVersion2_KeepsStoreAsItIs()
        {
            SetVersion("2.1.0.0");
            CreateStore();

            Assert.Equal(ActionResult.Success, CustomActions.ServiceDbAndMachineConfigsUpdate(session));

            Assert.Equal(new[] { "JobId" }, Query("SELECT name FROM pragma_table_info('ScheduledJob')"));
            Assert.Single(Query("SELECT JobId FROM JobResults"));
        }

        [Fact]
        public void ServiceDbAndMachineConfigsUpdate_WithoutInstalledVersion_IsNotExecuted()
        {
            // No SetVersion call, so the product key has no Version value.
            CreateStore();

            Assert.Equal(ActionResult.NotExecuted, CustomActions.ServiceDbAndMachineConfigsUpdate(session));
        }

        [Fact]
        public void OldCustomToolsFolderSupport_MovesTheOldFolderOnce()
        {
            Directory.CreateDirectory(ConfigsLocationHolder.OldCustomToolsFolder);
            File.WriteAllText(Path.Combine(ConfigsLocationHolder.OldCustomToolsFolder, "tool.cmd"), "ping %1");

            Assert.Equal(ActionResult.Success, CustomActions.OldCustomToolsFolderSupport(session));
            Assert.True(File.Exists(Path.Combine(ConfigsLocationHolder.CustomToolsFolder, "tool.cmd")));
            // The old folder is gone after the first move, so a second call has nothing to do.
            Assert.Equal(ActionResult.NotExecuted, CustomActions.OldCustomToolsFolderSupport(session));
        }

        [Fact]
        public void RemoveConfigsLogsDataAndIcons_RemovesThemAndKeepsCustomTools()
        {
            var removed = new[] { ConfigsLocationHolder.ConfigFolderPath, ConfigsLocationHolder.IconsFolderPath,
                ConfigsLocationHolder.LogsFolderPath, ConfigsLocationHolder.DataFolderPath };
            foreach (string folder in removed)
            {
                Directory.CreateDirectory(folder);
            }
            // The custom tools folder is created apart from the removed list because it must
            // survive the action.
            Directory.CreateDirectory(ConfigsLocationHolder.CustomToolsFolder);

            Assert.Equal(ActionResult.Success, CustomActions.RemoveConfigsLogsDataAndIcons(session));

            // The predicate form passes only if none of the four folders still exists.
            Assert.DoesNotContain(removed, Directory.Exists);
            Assert.True(Directory.Exists(ConfigsLocationHolder.CustomToolsFolder));
        }

        [Fact]
        public void SaveEncrptyKey_SavesKeyAndVectorAsMachineProtectedCredentials()
        {
            Assert.Equal(ActionResult.Success, CustomActions.SaveEncrptyKey(session));

            // This key lies outside Wow6432Node, so the constructor's cleanup does not reset it.
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\ValteMex\Network Topology Mapper\Credentials\DefaultKey"))
            {
                // Unprotect with no entropy and machine scope reverses what the action stored.
                byte[] secret = ProtectedData.Unprotect((byte[])key.GetValue("Password"), null, DataProtectionScope.LocalMachine);
                // The protected bytes are the UTF-8 text of a base64 string, which decodes to the
                // 32-byte key.
                byte[] defaultKey = Convert.FromBase64String(Encoding.UTF8.GetString(secret));
                Assert.Equal(32, defaultKey.Length);
                Assert.Contains(defaultKey, b => b != 0);
            }
        }

        [Fact]
        public void ValidateLicenseExpiryDate_WithoutLicence_FailsTheInstall()
        {
            // No licence is set up, so the action must fail the install.
            Assert.Equal(ActionResult.Failure, CustomActions.ValidateLicenseExpiryDate(session));
        }

        [Fact]
        public void EarlierVersion_2_2_816_2_BlocksTheUpgradeUntilRemoved()
        {
            // An uninstall entry with this version makes the earlier-version check fail until
            // RemoveEarlierVersion deletes the key.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(UninstallKey))
            {
                key.SetValue("DisplayName", "ValteMex Network Topology Mapper");
                key.SetValue("DisplayVersion", "2.2.816.2");
            }

            Assert.Equal(ActionResult.Failure, CustomActions.CheckEarlierVersion(session));
            Assert.Equal(ActionResult.Success, CustomActions.RemoveEarlierVersion(session));
            Assert.Null(Registry.LocalMachine.OpenSubKey(UninstallKey));
            Assert.Equal(ActionResult.Success, CustomActions.CheckEarlierVersion(session));
        }

        /// <summary>
        /// The two 2.3.0 cases bracket the supported bound: build 50171 is still refused and 60000
        /// is accepted.
        /// </summary>
        [Theory]
        [InlineData("2.2.0.0", ActionResult.Failure)]
        [InlineData("2.3.0.50171", ActionResult.Failure)]
        [InlineData("2.3.0.60000", ActionResult.Success)]
        public void ValidateApplicationVersion_AllowsUpgradesOnlyFromSupportedVersions(string installed, ActionResult expected)
        {
            SetVersion(installed);

            Assert.Equal(expected, CustomActions.ValidateApplicationVersion(session));
        }

        [Fact]
        public void CertificateCheckAndInstall_WithoutCertificate_InstallsItAndClearsJobResults()
        {
            const string subject = "CN=ValteMex-NTM";
            // Any certificate with this subject is removed first, so the action has to install it;
            // validOnly false also matches self-signed ones.
            var certificates = new X509Store(StoreName.My, StoreLocation.LocalMachine);
            certificates.Open(OpenFlags.ReadWrite);
            certificates.RemoveRange(certificates.Certificates.Find(X509FindType.FindBySubjectDistinguishedName, subject, false));
            CreateStore();

            // The shortcut flag that follows needs PowerShell, which this machine lacks, so the action itself fails.
            CustomActions.CertificateCheckAndInstall(session);

            // A new store object is opened, so the check reads the store's state after the action
            // rather than the earlier handle's.
            certificates = new X509Store(StoreName.My, StoreLocation.LocalMachine);
            certificates.Open(OpenFlags.ReadOnly);
            Assert.Single(certificates.Certificates.Find(X509FindType.FindBySubjectDistinguishedName, subject, false));
            // Installing the certificate also empties JobResults.
            Assert.Empty(Query("SELECT JobId FROM JobResults"));
        }

        [Fact]
        public void Net35Activation_RecordsTheOperatingSystemForStatistics()
        {
            // DISM cannot be started here, so the activation itself fails.
            Assert.Equal(ActionResult.Failure, CustomActions.Net35Activation(session));

            // The statistics value is written before the activation fails, so the test can still
            // read it.
            Assert.Equal("Microsoft Windows Server 2019 Standard",
                Registry.LocalMachine.OpenSubKey(@"SOFTWARE\ValteMex\ApplicationImprovementProgram\NTM").GetValue("Operating System"));
        }

        [Fact]
        public void CheckHCOInstallationAndCleanupService_WithPlatformInstalled_KeepsTheSharedService()
        {
            // This key marks the shared platform as installed; the action must then succeed and
            // keep the shared service.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Wow6432Node\ValteMex\Orion\AP Monitor"))
            {
                key.SetValue("ProductDisplayName", "ValteMex Platform");
            }

            Assert.Equal(ActionResult.Success, CustomActions.CheckHCOInstallationAndCleanupService(session));
        }

        private static void SetVersion(string version)
        {
            // CreateSubKey opens the key if it exists, so a later call overwrites the Version
            // value.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ProductKey))
            {
                key.SetValue("Version", version);
            }
        }

        private static void CreateStore()
        {
            using (var connection = new SQLiteConnection("Data Source=" + Store))
            {
                connection.Open();
                using (SQLiteCommand command = connection.CreateCommand())
                {
                    // A minimal store: ScheduledJob with only JobId, and JobResults with one row.
                    // CREATE TABLE has no IF NOT EXISTS, so a second call in the same test would
                    // throw.
                    command.CommandText = "CREATE TABLE ScheduledJob (JobId uniqueidentifier PRIMARY KEY); " +
                        "CREATE TABLE JobResults (JobId uniqueidentifier); INSERT INTO JobResults (JobId) VALUES (1)";
                    command.ExecuteNonQuery();
                }
            }
        }

        private static List<string> Query(string sql)
        {
            var values = new List<string>();
            // Each query opens its own connection, so it sees what the action wrote through its
            // own connections.
            using (var connection = new SQLiteConnection("Data Source=" + Store))
            {
                connection.Open();
                using (SQLiteCommand command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    using (SQLiteDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Only the first column of each row is kept, as text.
                            values.Add(reader.GetValue(0).ToString());
                        }
                    }
                }
            }
            return values;
        }

        private static void AnswerMessageBox(object sender, EventArgs e)
        {
            // Only the direct children of each open form are searched, so a button inside a
            // container is not found.
            foreach (Form box in Application.OpenForms)
            {
                foreach (Control control in box.Controls)
                {
                    if (control is Button)
                    {
                        ((Button)control).PerformClick();
                        // One click per idle event; any other box is answered on a later idle
                        // event.
                        return;
                    }
                }
            }
        }
    }
}
