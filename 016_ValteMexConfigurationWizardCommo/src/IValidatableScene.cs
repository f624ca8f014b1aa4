/*
 * A scene with the extended id and ordering members that can also show an error message.
 */
using ValteMex.ConfigurationWizard.Common.Interfaces;

namespace ValteMex.ConfigurationWizard.Common
{
    public interface IValidatableScene : IConfigurationSceneEx, IConfigurationScene
    {
        void ShowErrorMessage(string message);
    }
}
