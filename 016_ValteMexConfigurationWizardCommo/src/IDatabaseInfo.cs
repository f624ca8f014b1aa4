/*
 * Describes the database server, database and account settings the wizard gathers, along with
 * failure text; the extended interface adds the account kind and connection encryption.
 */
using ValteMex.ConfigurationWizard.Common.WinAuthentication;

namespace ValteMex.ConfigurationWizard.Common
{
    /// <summary>
    /// The three account choices are an existing Windows account, a new SQL login or an existing
    /// SQL login.
    /// </summary>
    public enum DatabaseAccountType
    {
        ExistingWindows,
        NewSql,
        ExistingSql
    }

    public interface IDatabaseInfo
    {
        bool CreateNewDatabase { get; set; }
        bool UseSQLSecurity { get; set; }
        bool UseExistingSqlAccount { get; set; }
        string DatabaseName { get; set; }
        string DatabasePath { get; set; }
        string ServerName { get; set; }
        string InstanceName { get; set; }
        string UserPassword { get; set; }
        string User { get; set; }
        /// <summary>
        /// Unlike User this property is read-only, so only the implementation decides its value.
        /// </summary>
        string UserDisplayName { get; }
        string Account { get; set; }
        string AccountPassword { get; set; }
        bool NeedSQLServerSecurity { get; set; }
        bool NeedToChangeSAPassword { get; set; }
        string SAPassword { get; set; }
        bool AddServiceDependencies { get; set; }
        bool RemoveServiceDependencies { get; set; }
        string FailureInfo { get; set; }
        string RecoverableFailureInfo { get; set; }
    }

    /// <summary>
    /// Callers holding an IDatabaseInfo must cast to reach AccountType and EncryptConnection.
    /// </summary>
    public interface IDatabaseInfo2 : IDatabaseInfo
    {
        DatabaseAccountType AccountType { get; set; }
        bool EncryptConnection { get; set; }
    }
}
