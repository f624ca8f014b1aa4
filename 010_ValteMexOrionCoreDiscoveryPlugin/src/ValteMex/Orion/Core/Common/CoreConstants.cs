namespace ValteMex.Orion.Core.Common
{
    public static class CoreConstants
    {
        /// <summary>
        /// Status icon of an object whose status is not known yet.
        /// </summary>
        public const string UnknownStatusIcon = "Unknown.gif";

        /// <summary>
        /// Node setting that asks for the node's resources to be inventoried.
        /// </summary>
        public const string NeedsInventoryFlag = "NeedsInventory";
    }
}
