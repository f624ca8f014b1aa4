namespace ValteMex.Orion.Core.DiscoveryPlugin
{
    /// <summary>
    /// How should the node with vendor and icon info be updated.
    /// </summary>
    internal static class NodeUpdateTypeExtensions
    {
        /// <summary>
        /// Says whether the node should be updated during the import.
        /// </summary>
        /// <param name="updateType">The update type.</param>
        /// <returns>True if the node shold be updated, false otherwise.</returns>
        public static bool IsUpdate(this NodeUpdateType updateType)
        {
            switch (updateType)
            {
                case NodeUpdateType.Updated:
                    return true;
                case NodeUpdateType.UpdateNotNeeded:
                case NodeUpdateType.UpdateForbiddenIncompatibleTechnology:
                default:
                    return false;
            }
        }

        /// <summary>
        /// Returns whether the import of node's subelements (volumes, MACs, VLANs) is allowed.
        /// </summary>
        /// <param name="updateType">The update type.</param>
        /// <returns></returns>
        public static bool IsImportOfSubelementsAllowed(this NodeUpdateType updateType)
        {
            switch (updateType)
            {
                case NodeUpdateType.Updated:
                case NodeUpdateType.UpdateNotNeeded:
                    return true;

                case NodeUpdateType.UpdateForbiddenIncompatibleTechnology:
                    return false;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Gets the flag determining whether the import of pollers during the import is allowed.
        /// </summary>
        /// <param name="updateType">The update type.</param>
        /// <returns></returns>
        public static bool IsImportOfPollersAllowed(this NodeUpdateType updateType)
        {
            switch (updateType)
            {
                case NodeUpdateType.Updated:
                    return true;

                case NodeUpdateType.UpdateNotNeeded:
                case NodeUpdateType.UpdateForbiddenIncompatibleTechnology:
                    return false;

                default:
                    return false;
            }
        }

        /// <summary>
        /// True only for Updated, unlike IsImportOfSubelementsAllowed, which also allows
        /// UpdateNotNeeded.
        /// </summary>
        public static bool IsImportOfMacsAllowed(this NodeUpdateType updateType)
        {
            switch (updateType)
            {
                case NodeUpdateType.Updated:
                    return true;

                case NodeUpdateType.UpdateNotNeeded:
                case NodeUpdateType.UpdateForbiddenIncompatibleTechnology:
                    return false;

                default:
                    return false;
            }
        }

        /// <summary>
        /// True only for Updated; other and unknown values return false.
        /// </summary>
        public static bool IsImportOfVlansAllowed(this NodeUpdateType updateType)
        {
            switch (updateType)
            {
                case NodeUpdateType.Updated:
                    return true;

                case NodeUpdateType.UpdateNotNeeded:
                case NodeUpdateType.UpdateForbiddenIncompatibleTechnology:
                    return false;

                default:
                    return false;
            }
        }
    }
}
