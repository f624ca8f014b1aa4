using System;

namespace ValteMex.Orion.Core.Common
{
    /// <summary>
    /// Net object ids have the form "prefix:id", e.g. "N:12" for node 12 and "I:34" for interface 34.
    /// </summary>
    public static class NetObjectHelper
    {
        private const string InterfacePrefix = "I";

        public static bool IsInterfaceNetObject(string netObjectId)
        {
            return string.Equals(GetPrefix(netObjectId), InterfacePrefix, StringComparison.OrdinalIgnoreCase);
        }

        public static string GetPrefix(string netObjectId)
        {
            int separator = string.IsNullOrEmpty(netObjectId) ? -1 : netObjectId.IndexOf(':');
            return separator < 0 ? string.Empty : netObjectId.Substring(0, separator);
        }

        /// <summary>
        /// The part after the first ':'; an id without one gives an empty string.
        /// </summary>
        public static string GetObjectID(string netObjectId)
        {
            int separator = string.IsNullOrEmpty(netObjectId) ? -1 : netObjectId.IndexOf(':');
            return separator < 0 ? string.Empty : netObjectId.Substring(separator + 1);
        }
    }
}
