/*
 * Extra validate and update hooks that receive a scene, each returning a bool.
 */
namespace ValteMex.ConfigurationWizard.Common
{
    public interface ISceneValidatorPlugin
    {
        bool PostValidateConfig(IValidatableScene scene, bool silentMode);
        bool PostUpdateConfig(IValidatableScene scene);
    }
}
