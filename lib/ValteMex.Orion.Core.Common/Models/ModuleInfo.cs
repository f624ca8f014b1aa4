namespace ValteMex.Orion.Core.Common.Models
{
    /// <summary>
    /// An installed product module as its installer registered it.
    /// </summary>
    public class ModuleInfo
    {
        public string ProductName { get; set; }

        public string ProductTag { get; set; }

        public string Version { get; set; }

        public string NavigationTabName { get; set; }

        /// <summary>
        /// The module reads the encrypted form of the database connection string.
        /// </summary>
        public bool EncryptedConnectionString { get; set; }
    }
}
