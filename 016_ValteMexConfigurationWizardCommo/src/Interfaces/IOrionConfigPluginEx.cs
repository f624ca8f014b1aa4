/*
 * Declares workflow kinds and a plugin extension that supplies its scenes for a given workflow and
 * host.
 */
using System.Collections.Generic;

namespace ValteMex.ConfigurationWizard.Common.Interfaces
{
    /// <summary>
    /// Numbering starts at 1, so default(WizardWorkflowType) is 0 and matches no member.
    /// </summary>
    public enum WizardWorkflowType
    {
        ExpressMode = 1,
        FreshInstall = 2,
        AdditionalModuleConfiguration = 3,
        CoreUpgrade = 4,
        Repair = 5
    }

    public interface IOrionConfigPluginEx : IOrionConfigPlugin
    {
        IEnumerable<IConfigurationSceneEx> GetScenes(WizardWorkflowType type, IOrionConfigHost host);
    }
}
