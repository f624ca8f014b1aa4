/*
 * Contract for a named configuration step that is executed against the wizard host.
 */
namespace ValteMex.ConfigurationWizard.Common
{
    public interface IConfigPatch
    {
        string DisplayName { get; }
        void Execute(IOrionConfigHost host);
    }
}
