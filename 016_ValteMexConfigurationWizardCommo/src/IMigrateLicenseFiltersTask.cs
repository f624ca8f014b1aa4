/*
 * Task contract with a single Execute step against the wizard host.
 */
namespace ValteMex.ConfigurationWizard.Common
{
    public interface IMigrateLicenseFiltersTask
    {
        void Execute(IOrionConfigHost host);
    }
}
