// Stand-in for the fourth generation licensing provider. No licence exists here: GetLicense gives none.
namespace ValteMex.Licensing.Gen4.Interfaces
{
    public class LicenseProvider
    {
        private static readonly LicenseProvider instance = new LicenseProvider();

        public static LicenseProvider Instance
        {
            get { return instance; }
        }

        public ILicense GetLicense()
        {
            return null;
        }
    }
}
