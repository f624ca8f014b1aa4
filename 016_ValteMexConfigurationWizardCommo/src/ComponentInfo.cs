/*
 * Describes a configurable component: its id, display text, category, and a settable flag for
 * whether it still needs configuring.
 */
namespace ValteMex.ConfigurationWizard.Common
{
    public enum ComponentType
    {
        Database,
        Website,
        Service,
        General
    }

    public interface IComponentInfo
    {
        int ComponentId { get; }
        string Name { get; }
        string Description { get; }
        ComponentType Type { get; }
        bool NeedToConfigure { get; set; }
    }
}
