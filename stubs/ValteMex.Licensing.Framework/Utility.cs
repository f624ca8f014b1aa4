// Stand-in for the licensing framework's utilities. No licence can be read from any bytes here.
using System.Security.Principal;

namespace ValteMex.Licensing.Framework
{
    public static class Utility
    {
        public static bool IsAnAdministrator()
        {
            using (WindowsIdentity identity = WindowsIdentity.GetCurrent())
            {
                return new WindowsPrincipal(identity).IsInRole(WindowsBuiltInRole.Administrator);
            }
        }

        public static ILicense GetLicenseFromByteArray(byte[] licenseBytes)
        {
            throw new ValteMexLicensingException(ErrorCode.NoValidLicense);
        }
    }
}
