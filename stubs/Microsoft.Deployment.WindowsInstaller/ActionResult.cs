// Stand-in for the Windows Installer deployment tools' custom action result.
namespace Microsoft.Deployment.WindowsInstaller
{
    public enum ActionResult
    {
        Success,
        Failure,
        NotExecuted
    }
}
