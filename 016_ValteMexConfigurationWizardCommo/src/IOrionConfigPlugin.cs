/*
 * A plugin exposes its info and configures one component per DoConfig call, reporting through the
 * progress and log callbacks.
 */
using ValteMex.ConfigurationWizard.Common.WinAuthentication;

namespace ValteMex.ConfigurationWizard.Common
{
    public interface IOrionConfigPlugin
    {
        IPluginInfo Info { get; }
        void DoConfig(IOrionConfigHost host, IComponentInfo component, 
            ConfigurationProgressDelegate progress, ConfigurationLogDelegate log);
    }

}
