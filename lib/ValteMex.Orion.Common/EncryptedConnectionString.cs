using System;
using System.Data.Common;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Text;

namespace ValteMex.Orion.Common
{
    /// <summary>
    /// A connection string whose password can be written encrypted (machine-bound data protection)
    /// under the key "Encrypted Password" instead of in clear text.
    /// </summary>
    public class EncryptedConnectionString
    {
        private const string PasswordKey = "Password";
        private const string EncryptedPasswordKey = "Encrypted Password";

        private readonly DbConnectionStringBuilder builder = new DbConnectionStringBuilder();

        public void Parse(string connectionString)
        {
            builder.ConnectionString = connectionString;
        }

        public void SetValue(string key, object value)
        {
            builder[key] = value;
        }

        public string BuildConnectionString(bool encrypt)
        {
            var result = new DbConnectionStringBuilder { ConnectionString = builder.ConnectionString };
            object password;
            if (encrypt && result.TryGetValue(PasswordKey, out password))
            {
                result.Remove(PasswordKey);
                byte[] data = ProtectedData.Protect(Encoding.UTF8.GetBytes(Convert.ToString(password)), null, DataProtectionScope.LocalMachine);
                result[EncryptedPasswordKey] = Convert.ToBase64String(data);
            }
            return result.ConnectionString;
        }

        /// <summary>
        /// Turns a stored connection string (plain or encrypted) into one for SqlClient: the password
        /// is decrypted and the keys SqlClient does not know (provider options) are left out.
        /// </summary>
        public static string Decrypt(string connectionString)
        {
            var stored = new DbConnectionStringBuilder { ConnectionString = connectionString };
            var result = new SqlConnectionStringBuilder();
            foreach (string key in stored.Keys)
            {
                object value = stored[key];
                if (string.Equals(key, EncryptedPasswordKey, StringComparison.OrdinalIgnoreCase))
                {
                    byte[] data = ProtectedData.Unprotect(Convert.FromBase64String(Convert.ToString(value)), null, DataProtectionScope.LocalMachine);
                    result.Password = Encoding.UTF8.GetString(data);
                    continue;
                }

                try
                {
                    result[key] = value;
                }
                catch (ArgumentException)
                {
                    // OLE DB options such as Provider have no SqlClient counterpart.
                }
            }
            return result.ConnectionString;
        }
    }
}
