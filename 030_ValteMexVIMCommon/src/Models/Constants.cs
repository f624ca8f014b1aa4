/*
 * Holds the XML namespace used by the virtualization data contracts.
 */
namespace ValteMex.VIM.Common.Models
{
    public static class Constants
    {
        public const string DataContractNamespace = "http://schemas.valtemex.com/2008/Virtualization";
    }
}
