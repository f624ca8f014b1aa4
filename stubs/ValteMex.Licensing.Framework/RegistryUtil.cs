// Stand-in for the licensing framework's registry access: reads and writes the store's values under the
// licence key; it knows no licence, so every licence status is -1.
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using Microsoft.Win32;

namespace ValteMex.Licensing.Framework
{
    public static class RegistryUtil
    {
        public const string RegRoot = @"SOFTWARE\ValteMex\License";

        private const string StoreKeyName = "{15119A76-31E3-4C58-AD65-5BCCF704B5C5}";

        public static string GetDefaultSymmetricAlgorithm()
        {
            byte[] value = ReadValue("Alg");
            return value == null ? null : Encoding.UTF8.GetString(value);
        }

        public static byte[] LoadHash()
        {
            return ReadValue("Data");
        }

        public static void StoreHash(byte[] hash)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(RegRoot + "\\" + StoreKeyName))
            {
                key.SetValue("Data", hash, RegistryValueKind.Binary);
            }
        }

        public static int GetLicenseStatus(string serialNumber, LicenseType licenseType)
        {
            return -1;
        }

        public static void SetRegistryRights(RegistryKey key)
        {
            RegistrySecurity security = new RegistrySecurity();
            security.AddAccessRule(new RegistryAccessRule(new SecurityIdentifier(WellKnownSidType.AuthenticatedUserSid, null),
                RegistryRights.FullControl, InheritanceFlags.ContainerInherit, PropagationFlags.None, AccessControlType.Allow));
            key.SetAccessControl(security);
        }

        private static byte[] ReadValue(string name)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(RegRoot + "\\" + StoreKeyName))
            {
                return key == null ? null : key.GetValue(name) as byte[];
            }
        }
    }
}
