/*
 * Three workflow kinds: new, add-on, or repair.
 */
namespace ValteMex.ConfigurationWizard.Common
{
    public enum WorkflowType
    {
        New,
        Addon,
        Repair
    }
}
