namespace ValteMex.ConfigurationWizard.Common
{
    /// <summary>
    /// SQL Server error numbers the wizard reacts to.
    /// </summary>
    public enum SqlErrors : int
    {
        DefaultDatabaseNotAccessible = 4064, // user have no access to default db, provided in connection string
        UnsufficientPermissions = 15247, // User does not have permission to perform this action.
    }
}
