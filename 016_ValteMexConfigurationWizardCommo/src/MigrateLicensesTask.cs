using System;
using System.IO;
using ValteMex.Common.Utility;
using ValteMex.Logging;
using ValteMex.Orion.Core.Strings;

namespace ValteMex.ConfigurationWizard.Common
{
    /// <summary>
    /// Executes license migration using Migration.exe.
    /// </summary>
    internal class MigrateLicensesTask : IMigrateLicensesTask
    {
        private static readonly Log Log = new Log();

        /// <summary>
        /// A null host throws before anything runs. The application path in host.Info locates the
        /// Licensing folder.
        /// </summary>
        public void Execute(IOrionConfigHost host)
        {
            if (host == null)
            {
                throw new ArgumentNullException("host");
            }

            Log.Info("Starting license migration tasks.");

            string licensingFolder = Path.Combine(host.Info.ApplicationPath, "Licensing");

            // The executable is resolved inside the Licensing folder and receives /migrate. The
            // same folder is also passed as the final argument.
            int exitCode = ProcessRunner.Run(
                Path.Combine(licensingFolder, "Migration.exe"), 
                "/migrate", 
                true, 
                null, 
                true,
                licensingFolder);

            Log.InfoFormat("Migration.exe returned error code {0}. 0 = ok.", exitCode);
            // Every nonzero code logs the troubleshooting text. Only codes 3 and 4 below also
            // reach the user-facing summary.
            if (exitCode != 0)
            {
                Log.WarnFormat(
                    @"Expected error codes are: 1 = args, 2 = warning, 3 = failure.

Possible side effects for migration failing (depending on activity) include: 

a) Licenses not moved to main poller and being invisible to web UI + scalability engines. Troubleshoot with: Migration.exe /console=debug /move
b) Scalability evaluation not started (when no commercial or other evaluation licenses are present). Troubleshoot with: Migration.exe /console=debug /eval=start
c) Leases not transported to this machine leaving configuration wizard believing there's no license. Troubleshoot with: Migration.exe /console=debug /leases=pull

See ValteMex.Orion.Licensing.Migration.log for details.
");
            }

            // Code 3 adds the general migration-failure warning to host.Info.Summary. Code 4 adds
            // the hostname-resolution warning. Other codes such as 1 or 2 are only logged.
            if (exitCode == 3)
            {
                host.Info.Summary.AddWarning(new SummaryDetail
                {
                    Message = Resources2.ConfigurationWizard_LicenseMigration_Failure,
                    KbLink =
                        "http://www.vendor.example/documentation/kbLoader.aspx?kb=MT68758",
                });
            }

            if (exitCode == 4)
            {
                host.Info.Summary.AddWarning(new SummaryDetail
                {
                    Message = Resources2.ConfigurationWizard_LicenseMigration_HostnameResolveFailure,
                    KbLink =
                        "http://www.vendor.example/documentation/kbLoader.aspx?kb=MT68758",
                });
            }
        }
    }
}
