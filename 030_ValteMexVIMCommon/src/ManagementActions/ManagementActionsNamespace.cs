/*
 * Holds the XML namespace string for management action contracts.
 */
namespace ValteMex.VIM.Common.ManagementActions
{
    public static class ManagementActionsNamespace
    {
        public const string Namespace = "http://schemas.valtemex.com/2008/Virtualization/ManagementActions";
    }
}
