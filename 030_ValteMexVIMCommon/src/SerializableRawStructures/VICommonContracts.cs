/*
 * Holds the data-contract namespace shared by common serializable structures.
 */
namespace ValteMex.VIM.Common.SerializableRawStructures
{
    public static class VICommonContracts
    {
        public const string NAMESPACE = "http://schemas.valtemex.com/2008/Virtualization/Common";
    }
}
