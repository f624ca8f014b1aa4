/*
 * Configures one module as eight numbered components, running one component per DoConfigure call,
 * chosen by its id. Database steps take the connection settings from the host's database info and
 * their input files from the Data folder under the application path. The package steps share the
 * one PackagingExecutor the plug-in holds. Each step reports a single progress stage, and what the
 * host should see goes through the log delegate.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.IO;
using ValteMex.ConfigurationWizard.Common;
using ValteMex.ConfigurationWizard.Common.DataSeed;
using ValteMex.ConfigurationWizard.Common.Packaging;
using ValteMex.ConfigurationWizard.Plugin.Common;
using MenuItem = ValteMex.ConfigurationWizard.Plugin.Common.MenuItem;

namespace ConfigurationWizard
{
    /// <summary>
    /// The plug-in of a module: one step runs the module's SQL script, the next seeds the default
    /// settings, the next picks the website's certificate, then the module's navigation is defined and
    /// the installed packages are updated.
    /// </summary>
    public class CorePlugin : OrionConfigPlugin
    {
        /// <summary>
        /// One Info instance per plug-in, returned by every GetPluginInfo call, so the component
        /// list is built once.
        /// </summary>
        private readonly Info info = new Info();
        private readonly PackagingExecutor packaging = new PackagingExecutor();

        private class Info : PluginInfo
        {
            public Info() : base(1, "Core", "Core module")
            {
                // Ids here select the branch in DoConfigure, and the component type records
                // whether a step touches the database, the website or neither.
                GetComponents().Add(new ComponentInfo(1, "Database structure", "Module database objects", ComponentType.Database));
                GetComponents().Add(new ComponentInfo(2, "Default settings", "Web settings, menu items and accounts", ComponentType.Database));
                GetComponents().Add(new ComponentInfo(3, "Website certificate", "Certificate for the HTTPS binding", ComponentType.Website));
                GetComponents().Add(new ComponentInfo(4, "Navigation", "The module's tab and menu items", ComponentType.Database));
                GetComponents().Add(new ComponentInfo(5, "Packages", "The packages the installation requires", ComponentType.General));
                GetComponents().Add(new ComponentInfo(6, "Package website files", "Website files of the packages", ComponentType.Website));
                GetComponents().Add(new ComponentInfo(7, "Package database scripts", "Database scripts of the packages", ComponentType.Database));
                GetComponents().Add(new ComponentInfo(8, "Package menu items", "Menu items of the packages", ComponentType.Database));
            }
        }

        protected override IPluginInfo GetPluginInfo()
        {
            return info;
        }

        protected override void DoConfigure(IOrionConfigHost host, IComponentInfo component, ConfigurationProgressDelegate progress, ConfigurationLogDelegate log)
        {
            IDatabaseInfo db = host.Info.Database;
            // Every step's input file lives here; for example, ApplicationPath C:\App gives
            // C:\App\Data\Module.sql.
            string data = Path.Combine(host.Info.ApplicationPath, "Data");

            if (component.ComponentId == 1)
            {
                progress("Updating database structure", 1, 1);
                // The connection is built from the host's server, database, credentials and
                // security mode, and the using block disposes it once the script has run.
                using (IDbConnection connection = DatabaseHelper.CreateConnection(db.ServerName, db.DatabaseName, db.User, db.UserPassword, db.UseSQLSecurity))
                {
                    DBConfigProcessor.Process(connection, progress, Path.Combine(data, "Module.sql"), log);
                }
            }
            else if (component.ComponentId == 2)
            {
                progress("Adding default settings", 1, 1);
                // The seeder gets the create-new-database flag, then loads the defaults from
                // DefaultSettings.xml.
                new DatabaseSeeder(db.CreateNewDatabase).Seed(Path.Combine(data, "DefaultSettings.xml"));
            }
            else if (component.ComponentId == 4)
            {
                progress("Defining the navigation", 1, 1);
                // Registers two menu items, each with a fixed Guid, under the Core module name.
                ModuleHelper.DefineModuleNavigation("Core", new List<MenuItem>
                {
                    new MenuItem("Summary", "/Orion/SummaryView.aspx", "Summary of the network", new Guid("A9BD70DA-80F3-4BE7-A395-7315B23D6DEC")),
                    new MenuItem("Nodes", "/Orion/Nodes/Default.aspx", "Manage nodes", new Guid("158C3728-1921-4CE4-9484-9F2AA4174BD5"))
                }, 1, log);
            }
            else if (component.ComponentId == 5)
            {
                progress("Updating the packages", 1, 1);
                // The system update runs only when the executor reports one is needed, so
                // repeating this step may do nothing.
                if (packaging.IsUpdateSystemNeeded(host.Info))
                {
                    packaging.UpdateSystem(host.Info);
                }
            }
            else if (component.ComponentId == 6)
            {
                progress("Updating the website from the packages", 1, 1);
                // The bool from UpdateWebsite only chooses the log message; false raises no
                // exception, so the step still ends normally.
                log(packaging.UpdateWebsite(host.Info) ? "Website files of the packages in place" : "Precompiled website failed", LogType.Message);
            }
            else if (component.ComponentId == 7)
            {
                progress("Running the database scripts of the packages", 1, 1);
                packaging.UpdateDatabase(host.Info);
            }
            else if (component.ComponentId == 8)
            {
                progress("Updating the menu items of the packages", 1, 1);
                packaging.UpdateMenuItems(host.Info);
            }
            else
            {
                // An installed certificate for this server is used; without one a self-signed one is made.
                progress("Choosing the website certificate", 1, 1);
                // Component 3 lands in this else branch, as does any id not matched above.
                var certificates = new CertificatesHelper();
                string hostName = Dns.GetHostName();
                // Compares each certificate's common name with the machine's host name, ignoring
                // case; the first match wins.
                CertificateItem installed = certificates.GetInstalledCertificateNames().FirstOrDefault(c => string.Equals(c.CommonName, hostName, StringComparison.OrdinalIgnoreCase));
                string hash = installed != null ? installed.Hash : certificates.CreateSelfSignedCert(hostName);
                // Only the log carries the host name, the chosen hash and the certificate group;
                // nothing else is stored.
                log(string.Format("Certificate {0} ({1}), {2}", hostName, hash, certificates.GetCertGroup(hostName, hostName, string.Empty)), LogType.Message);
            }
        }
    }
}
