using System;
using System.Data;
using System.Linq;
using System.Net;
using System.IO;
using ValteMex.ConfigurationWizard.Common;
using ValteMex.ConfigurationWizard.Common.DataSeed;
using ValteMex.ConfigurationWizard.Plugin.Common;

namespace ConfigurationWizard
{
    /// <summary>
    /// The plug-in of a module: one step runs the module's SQL script, the next seeds the default
    /// settings, the last picks the website's certificate.
    /// </summary>
    public class CorePlugin : OrionConfigPlugin
    {
        private readonly Info info = new Info();

        private class Info : PluginInfo
        {
            public Info() : base(1, "Core", "Core module")
            {
                GetComponents().Add(new ComponentInfo(1, "Database structure", "Module database objects", ComponentType.Database));
                GetComponents().Add(new ComponentInfo(2, "Default settings", "Web settings, menu items and accounts", ComponentType.Database));
                GetComponents().Add(new ComponentInfo(3, "Website certificate", "Certificate for the HTTPS binding", ComponentType.Website));
            }
        }

        protected override IPluginInfo GetPluginInfo()
        {
            return info;
        }

        protected override void DoConfigure(IOrionConfigHost host, IComponentInfo component, ConfigurationProgressDelegate progress, ConfigurationLogDelegate log)
        {
            IDatabaseInfo db = host.Info.Database;
            string data = Path.Combine(host.Info.ApplicationPath, "Data");

            if (component.ComponentId == 1)
            {
                progress("Updating database structure", 1, 1);
                using (IDbConnection connection = DatabaseHelper.CreateConnection(db.ServerName, db.DatabaseName, db.User, db.UserPassword, db.UseSQLSecurity))
                {
                    DBConfigProcessor.Process(connection, progress, Path.Combine(data, "Module.sql"), log);
                }
            }
            else if (component.ComponentId == 2)
            {
                progress("Adding default settings", 1, 1);
                new DatabaseSeeder(db.CreateNewDatabase).Seed(Path.Combine(data, "DefaultSettings.xml"));
            }
            else
            {
                // An installed certificate for this server is used; without one a self-signed one is made.
                progress("Choosing the website certificate", 1, 1);
                var certificates = new CertificatesHelper();
                string hostName = Dns.GetHostName();
                CertificateItem installed = certificates.GetInstalledCertificateNames().FirstOrDefault(c => string.Equals(c.CommonName, hostName, StringComparison.OrdinalIgnoreCase));
                string hash = installed != null ? installed.Hash : certificates.CreateSelfSignedCert(hostName);
                log(string.Format("Certificate {0} ({1}), {2}", hostName, hash, certificates.GetCertGroup(hostName, hostName, string.Empty)), LogType.Message);
            }
        }
    }
}
