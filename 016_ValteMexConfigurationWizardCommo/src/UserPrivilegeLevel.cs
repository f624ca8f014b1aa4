/*
 * Three privilege levels in ascending order, from guest to administrator.
 */
namespace ValteMex.ConfigurationWizard.Common
{
    public enum UserPrivilegeLevel
    {
        USER_PRIV_GUEST,
        USER_PRIV_USER,
        USER_PRIV_ADMIN
    }
}
