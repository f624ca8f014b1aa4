using System;
using System.Security.Cryptography;
using System.Text;

namespace ValteMex.Orion.Core.Common
{
    /// <summary>
    /// Web account passwords: stored as a salted SHA-512 hash (the account ID is the salt); the old
    /// Password column held them encrypted with the machine's data protection key.
    /// </summary>
    public static class EncryptionHelper
    {
        public static string HashPassword(string password, string accountId)
        {
            return HashPassword(password, accountId, false);
        }

        /// <summary>
        /// Account IDs compare ignoring case, so the salt is lower-cased unless caseSensitiveSalt is set.
        /// </summary>
        public static string HashPassword(string password, string accountId, bool caseSensitiveSalt)
        {
            string salt = caseSensitiveSalt ? accountId ?? string.Empty : (accountId ?? string.Empty).ToLowerInvariant();
            using (SHA512 sha = SHA512.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes((password ?? string.Empty) + salt));
                return Convert.ToBase64String(hash);
            }
        }

        public static string DecryptPassword(string encryptedPassword)
        {
            if (string.IsNullOrEmpty(encryptedPassword))
                return string.Empty;

            byte[] data = ProtectedData.Unprotect(Convert.FromBase64String(encryptedPassword), null, DataProtectionScope.LocalMachine);
            return Encoding.UTF8.GetString(data);
        }
    }
}
