/*
 * None is 0, the next three codes take 1 to 3 implicitly, and UnknownError sits apart at 1000.
 */
namespace ValteMex.ConfigurationWizard.Common
{
    public enum ErrorCode
    {
        None = 0,
        SqlServerMixedModeSetFailed,
        SqlServerMixedModeRestartFailed,
        PreconfigureChecksFailed,
        
        UnknownError = 1000
    }
}
