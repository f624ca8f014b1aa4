/*
 * Runs against the host, with an overload that also takes a target string.
 */
namespace ValteMex.ConfigurationWizard.Common
{
    public interface IUpdateLicenseFramework
    {
        void Execute(IOrionConfigHost host);
        void Execute(IOrionConfigHost host, string target);
    }
}
