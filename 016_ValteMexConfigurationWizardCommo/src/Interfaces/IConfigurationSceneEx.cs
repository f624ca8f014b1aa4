/*
 * Adds a unique id, the preceding scene's id, a component type and a per-host display check.
 */
namespace ValteMex.ConfigurationWizard.Common.Interfaces
{
    public interface IConfigurationSceneEx : IConfigurationScene
    {
        ComponentType ComponentType { get; }
        string UniqueId { get; }
        string PreviousSceneId { get; }
        bool ShouldDisplayScene(IOrionConfigHost cfg);
    }
}
