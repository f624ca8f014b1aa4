/*
 * Defines wizard page kinds and the page contract: title text, a Windows Forms control, a busy
 * flag, the host, and the bool-returning InitConfig, ValidateConfig (with a silent switch) and
 * UpdateConfig.
 */
using System.Windows.Forms;

using ValteMex.ConfigurationWizard.Common.WinAuthentication;

namespace ValteMex.ConfigurationWizard.Common
{
    public enum SceneType
    {
        Startup,
        StartupRepair,
        Configuration,
        ConfigurationSummary,
        ConfigurationProgress,
        ConfigurationFinish,
        ConfigurationSAPassword
    }

    public interface IConfigurationScene
    {
        string Title { get; }
        string Description { get; }
        SceneType Type { get; }
        bool IsInProgress { get; set; }
        bool InitConfig();
        bool ValidateConfig(bool silentMode);
        bool UpdateConfig();
        UserControl SceneControl { get; }
        IOrionConfigHost Host { get; set; }
    }
}
