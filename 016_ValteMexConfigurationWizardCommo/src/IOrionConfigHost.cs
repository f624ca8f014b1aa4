/*
 * The host passed to plugins and scenes, exposing run info and the plugin list.
 */
namespace ValteMex.ConfigurationWizard.Common
{
    public interface IOrionConfigHost
    {
        IHostInfo Info { get; }
        OrionConfigPluginList Plugins { get; }
    }
}
