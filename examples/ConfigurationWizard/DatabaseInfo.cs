/*
 * Settable property bag that gives the wizard a concrete IDatabaseInfo; each member is an
 * auto-property holding whatever the host or caller writes, with no checks or defaults of its own.
 */
using ValteMex.ConfigurationWizard.Common;

namespace ConfigurationWizard
{
    public class DatabaseInfo : IDatabaseInfo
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
        /// <summary>
        /// Read-only and tied to User, so it follows every change to User.
        /// </summary>
        public string UserDisplayName { get { return User; } }
        public string Account { get; set; }
        public string AccountPassword { get; set; }
        public bool NeedSQLServerSecurity { get; set; }
        public bool NeedToChangeSAPassword { get; set; }
        public string SAPassword { get; set; }
        public bool AddServiceDependencies { get; set; }
        public bool RemoveServiceDependencies { get; set; }
        /// <summary>
        /// Host reads this to decide whether the run has failed.
        /// </summary>
        public string FailureInfo { get; set; }
        public string RecoverableFailureInfo { get; set; }
    }
}
