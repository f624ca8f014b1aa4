/*
 * Adapts the plugin interfaces to two protected abstract methods a subclass fills in. Each read of
 * Info calls GetPluginInfo afresh, and DoConfig forwards its four arguments unchanged to
 * DoConfigure. GetScenes returns an empty sequence for every workflow type unless a subclass
 * overrides it.
 */
using System.Collections.Generic;
using System.Linq;
using ValteMex.ConfigurationWizard.Common;
using ValteMex.ConfigurationWizard.Common.Interfaces;

namespace ValteMex.ConfigurationWizard.Plugin.Common
{
  public abstract class OrionConfigPlugin : IOrionConfigPluginEx
  {
    protected abstract IPluginInfo GetPluginInfo();
    protected abstract void DoConfigure(IOrionConfigHost host, IComponentInfo component, ConfigurationProgressDelegate progress, ConfigurationLogDelegate log);

    #region IOrionConfigPlugin Members

    IPluginInfo IOrionConfigPlugin.Info
    {
      get { return GetPluginInfo(); }
    }

    void IOrionConfigPlugin.DoConfig(IOrionConfigHost host, IComponentInfo component, ConfigurationProgressDelegate progress, ConfigurationLogDelegate log)
    {
      DoConfigure(host, component, progress, log);
    }
    #endregion

    public virtual IEnumerable<IConfigurationSceneEx> GetScenes(WizardWorkflowType type, IOrionConfigHost host)
    {
      return Enumerable.Empty<IConfigurationSceneEx>();
    }
  }

}
