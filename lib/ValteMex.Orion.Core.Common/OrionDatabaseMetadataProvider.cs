using System.Globalization;
using ValteMex.Orion.Common;

namespace ValteMex.Orion.Core.Common
{
    public static class OrionDatabaseMetadataProvider
    {
        /// <summary>
        /// The core database version the installed product works with (the core key's DatabaseVersion
        /// value); 0 when the product is not installed.
        /// </summary>
        public static int SupportedCoreDatabaseVersion()
        {
            int version;
            return int.TryParse(OrionConfiguration.GetCoreSetting("DatabaseVersion", null), NumberStyles.Integer, CultureInfo.InvariantCulture, out version) ? version : 0;
        }
    }
}
