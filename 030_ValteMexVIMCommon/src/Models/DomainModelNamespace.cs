/*
 * Holds the XML namespace string for the virtualization domain model contracts.
 */
namespace ValteMex.VIM.Common.Models
{
    public static class DomainModelNamespace
    {
        public const string Namespace = "http://schemas.valtemex.com/2008/Virtualization/DomainModel";
    }
}
