/*
 * A post-configuration action with a display name, executed against the host.
 */
namespace ValteMex.ConfigurationWizard.Common.Interfaces
{
    public interface IConfigPostAction
    {
        string PostActionDisplayName { get; }
        void PostActionExecute(IOrionConfigHost host);
    }
}
