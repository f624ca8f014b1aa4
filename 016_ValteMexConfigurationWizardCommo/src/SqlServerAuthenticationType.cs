/*
 * SQL Server sign-in modes: Windows, SQL, or none.
 */
namespace ValteMex.ConfigurationWizard.Common
{
    public enum SqlServerAuthenticationType
    {
        WindowsAuthentication,
        SqlAuthentication,
        None
    }
}
