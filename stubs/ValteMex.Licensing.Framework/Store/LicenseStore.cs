// Stand-in for the licensing framework's licence store: it holds no activation, so it has no serial number.
namespace ValteMex.Licensing.Framework.Store
{
    public class LicenseStore
    {
        public LicenseStore(LicenseBinaryFormatter formatter, LicenseStoreDAL dataAccessLayer, LicenseValidator validator)
        {
        }

        public byte[] GetOrCreateSerialNumber(string productName, int licenseVersion)
        {
            return GetOrCreateSerialNumber(productName, licenseVersion, true);
        }

        public byte[] GetOrCreateSerialNumber(string productName, int licenseVersion, bool create)
        {
            return null;
        }
    }
}
