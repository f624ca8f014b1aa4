namespace ValteMex.Orion.Core.Common.Models
{
    /// <summary>
    /// Names of node settings (rows of the NodeSettings table).
    /// </summary>
    public static class NodeSettingsNames
    {
        /// <summary>
        /// Holds the id of the shared WMI credential of the node.
        /// </summary>
        public const string WmiCredentialSettingName = "WMICredential";
    }
}
