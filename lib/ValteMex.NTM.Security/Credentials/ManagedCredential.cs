using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;

namespace ValteMex.NTM.Security.Credentials
{
    /// <summary>
    /// A named secret of the product, kept machine-protected (DPAPI, local machine scope) under the product's
    /// registry key.
    /// </summary>
    public class ManagedCredential
    {
        private const string CredentialsKey = @"SOFTWARE\ValteMex\Network Topology Mapper\Credentials";

        private readonly string name;
        private readonly string userName;
        private readonly string password;
        private readonly string description;

        public ManagedCredential(string name, string userName, string password, string description)
        {
            this.name = name;
            this.userName = userName;
            this.password = password;
            this.description = description;
        }

        /// <summary>
        /// Saving again under the same name replaces the stored secret.
        /// </summary>
        public void Save()
        {
            byte[] protectedPassword = ProtectedData.Protect(Encoding.UTF8.GetBytes(password), null, DataProtectionScope.LocalMachine);
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(CredentialsKey + "\\" + name))
            {
                key.SetValue("UserName", userName ?? string.Empty);
                key.SetValue("Password", protectedPassword, RegistryValueKind.Binary);
                key.SetValue("Description", description ?? string.Empty);
            }
        }
    }
}
