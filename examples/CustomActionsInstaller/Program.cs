/*
 * Lays down the registry key and data files of an earlier installation, then calls the product's
 * custom actions by name through reflection and prints each result. LayDownEarlierInstallation
 * must run first, because the actions look for the registry version, the refilled data folder and
 * the SQLite job store it builds. Main hooks AnswerMessageBox to Application.Idle before any
 * action runs, so a modal box that an action opens is clicked instead of blocking the run. One
 * Session, carrying CustomActionData, is shared by every action: the install sequence runs first,
 * then the uninstall one. Main returns 0 whatever the actions report.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Deployment.WindowsInstaller;
using Microsoft.Win32;
using ValteMex.NTM.Common;

namespace CustomActionsInstaller
{
    /// <summary>
    /// Plays Windows Installer for the product's custom actions: upgrades an earlier installation that it lays down
    /// first (product key, job engine store, config files, old custom tools folder), running the install sequence's
    /// actions and then the uninstall's, and prints each action's result. A message box that an action shows is
    /// printed and answered with its first button, as a user at the installer would.
    /// </summary>
    internal static class Program
    {
        private const string ProductKey = @"SOFTWARE\Wow6432Node\ValteMex\Network Topology Mapper";

        /// <summary>
        /// Each entry must match a public method name on CustomActions.CustomActions exactly,
        /// because Run looks it up with GetMethod; the array order is the run order.
        /// </summary>
        private static readonly string[] InstallSequence =
        {
            "CheckEarlierVersion", "ValidateApplicationVersion", "ValidateLicenseExpiryDate", "RemoveEarlierVersion",
            "Net35Activation", "NetTcpPortSharing", "OldCustomToolsFolderSupport", "ServiceDbAndMachineConfigsUpdate",
            "CertificateCheckAndInstall", "SaveEncrptyKey", "InvokeSwLicReg", "ApplyAdminPrivilege"
        };

        private static readonly string[] UninstallSequence =
        {
            "CheckHCOInstallationAndCleanupService", "RemoveConfigsLogsDataAndIcons"
        };

        private static int Main()
        {
            LayDownEarlierInstallation();
            // Idle fires once a modal message box's loop has drained its messages, so by then the
            // handler finds the box in Application.OpenForms.
            Application.Idle += AnswerMessageBox;

            var session = new Session();
            // Every action reads this same session; the INSTALLDIR value is the full path of
            // SWLicReg.exe beside this program, not a folder.
            session["CustomActionData"] = "INSTALLDIR=" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SWLicReg.exe");

            foreach (string action in InstallSequence)
            {
                Run(session, action);
            }
            foreach (string action in UninstallSequence)
            {
                Run(session, action);
            }
            return 0;
        }

        private static void Run(Session session, string action)
        {
            Console.WriteLine("== {0}", action);
            object result;
            try
            {
                // The method is invoked as static (null target) with the session as its only
                // argument, and its return value, whatever its type, is printed through ToString.
                result = typeof(CustomActions.CustomActions).GetMethod(action).Invoke(null, new object[] { session });
            }
            catch (TargetInvocationException exception)
            {
                // The installer fails a custom action that throws.
                result = string.Format("{0} ({1}: {2})", ActionResult.Failure, exception.InnerException.GetType().Name, exception.InnerException.Message);
            }
            Console.WriteLine("== {0}: {1}", action, result);
        }

        private static void AnswerMessageBox(object sender, EventArgs e)
        {
            // Only the first Button among a form's direct child controls is clicked, and the
            // handler returns after that one click, so one box is answered per idle event; buttons
            // nested inside panels are not searched.
            foreach (Form box in Application.OpenForms)
            {
                foreach (Control control in box.Controls)
                {
                    var button = control as Button;
                    if (button != null)
                    {
                        Console.WriteLine("Message box '{0}' answered with {1}", box.Text, button.Text);
                        button.PerformClick();
                        return;
                    }
                }
            }
        }

        private static void LayDownEarlierInstallation()
        {
            // CreateSubKey opens the key if it already exists, so a repeated run only overwrites
            // Version.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ProductKey))
            {
                key.SetValue("Version", "1.0.0.0");
            }

            // The parent of the data folder is deleted recursively so that every run starts from
            // the same files; the data folder and the old tools folder are then recreated empty.
            string productDataFolder = Path.GetDirectoryName(ConfigsLocationHolder.DataFolderPath);
            if (Directory.Exists(productDataFolder))
            {
                Directory.Delete(productDataFolder, true);
            }
            Directory.CreateDirectory(ConfigsLocationHolder.DataFolderPath);
            Directory.CreateDirectory(ConfigsLocationHolder.OldCustomToolsFolder);
            File.WriteAllText(Path.Combine(ConfigsLocationHolder.OldCustomToolsFolder, "ping.cmd"), "ping %1");
            // The config contents are fixed literals; Results1.db below is written as an empty
            // file, not as a database.
            File.WriteAllText(ConfigsLocationHolder.CalculationConfigPath,
                "<CalculationConfiguration>\r\n  <DataProviderConfig>\r\n    <add key=\"AllowedRouteTypes\" value=\"1;3\" />\r\n  </DataProviderConfig>\r\n</CalculationConfiguration>");
            File.WriteAllText(ConfigsLocationHolder.RoleConfigFilePath, "<Roles />");
            File.WriteAllText(Path.Combine(ConfigsLocationHolder.DataFolderPath, "Results1.db"), string.Empty);

            string store = Path.Combine(ConfigsLocationHolder.DataFolderPath, "JEv2Storage.db");
            // Opening a SQLite connection on a missing file creates that file; the three
            // statements run in one ExecuteNonQuery, which leaves JobResults with one row whose
            // JobId is 1 and whose Result is null.
            using (var connection = new SQLiteConnection("Data Source=" + store))
            {
                connection.Open();
                using (SQLiteCommand command = connection.CreateCommand())
                {
                    command.CommandText = "CREATE TABLE ScheduledJob (JobId uniqueidentifier PRIMARY KEY, JobDescription ntext); " +
                        "CREATE TABLE JobResults (JobId uniqueidentifier, Result image); " +
                        "INSERT INTO JobResults (JobId) VALUES (1)";
                    command.ExecuteNonQuery();
                }
            }
        }
    }
}
