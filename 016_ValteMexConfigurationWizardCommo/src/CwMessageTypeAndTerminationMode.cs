/*
 * Lists kinds of wizard result message, one for success and one per failing area, and the ways a
 * wizard run can end.
 */
namespace ValteMex.ConfigurationWizard.Common
{
    public enum CwMessageType
    {
        Success,
        DatabaseError,
        ServicesError,
        WebsiteError,
        Permissions
    }

    public enum CwTerminationMode
    {
        Cancel,
        Ok,
        Error
    }
}
