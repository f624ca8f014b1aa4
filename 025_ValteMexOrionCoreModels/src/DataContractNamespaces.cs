namespace ValteMex.Orion.Core.Models
{
    public static class DataContractNamespaces
    {
        public const string OrionCore = "http://schemas.valtemex.com/2008/Orion";
    }
}
