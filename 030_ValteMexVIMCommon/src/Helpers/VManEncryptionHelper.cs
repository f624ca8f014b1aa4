/*
 * Encrypts and decrypts objects with AES in CBC mode with PKCS7 padding. The object is first
 * serialized to JSON by a data contract serializer, and the ciphertext is carried as Base64. The
 * key is derived with PBKDF2 from a constant password and salt and cached in a static field. The
 * IV defaults to _fixedVector, and the encrypting and decrypting sides must pass the same IV.
 */
using System.Security.Cryptography;
using System.Text;

namespace ValteMex.VIM.Common.Helpers
{
    /// <summary>
    /// Helper class for encryption of VMan integration messages
    /// </summary>
    public class VManEncryptionHelper
    {
        private static byte[] _fixedVector = System.Convert.FromBase64String("kZ+oMmpl7n540YygsbnyyA==");
        private static byte[] _vmanIntegrationPrivateKey;

        private static byte[] GenerateVManIntegrationPrivateKey()
        {
            var password = "<vman-integration-password>";
            var salt = "<vman-integration-salt>";

            //Values and algorithm defined by PBKDF2
            var passwordBytes = Encoding.UTF8.GetBytes(password);
            var saltBytes = Encoding.UTF8.GetBytes(salt);
            // Rfc2898DeriveBytes is PBKDF2, here run for 10000 iterations.
            var derivationRfc2898 = new Rfc2898DeriveBytes(passwordBytes, saltBytes, iterations: 10000);
            // 16 bytes make a 128-bit key, so the cipher runs as AES-128.
            return derivationRfc2898.GetBytes(16);
        }

        private static void IntializeCryptoTransform(AesCryptoServiceProvider csp, byte[] initializationVector)
        {
            csp.Mode = CipherMode.CBC;
            csp.Padding = PaddingMode.PKCS7;
            // The IV must be 16 bytes, the AES block size; any other length throws
            // CryptographicException.
            csp.IV = initializationVector;
            // The key is derived on first use only. The derivation is deterministic, so two
            // threads that both derive it store the same bytes.
            csp.Key = _vmanIntegrationPrivateKey ?? (_vmanIntegrationPrivateKey = GenerateVManIntegrationPrivateKey());
        }

        public static string EncryptMessage<T>(T data, byte[] initializationVector = null)
        {
            using (var csp = new AesCryptoServiceProvider())
            {
                IntializeCryptoTransform(csp, initializationVector ?? _fixedVector);
                var output = SerializationHelper.DataContractJsonSerializeToByteArray(data);
                var encryptor = csp.CreateEncryptor();
                var encryptedData = encryptor.TransformFinalBlock(output, 0, output.Length);
                return System.Convert.ToBase64String(encryptedData);
            }
        }

        public static T DecryptMessage<T>(string message, byte[] initializationVector = null)
        {
            using (var csp = new AesCryptoServiceProvider())
            {
                IntializeCryptoTransform(csp, initializationVector ?? _fixedVector);

                var decryptor = csp.CreateDecryptor();
                var encryptedData = System.Convert.FromBase64String(message);
                // A wrong key or IV usually causes a padding CryptographicException here, or else
                // garbage that fails to deserialize.
                var decyptedData = decryptor.TransformFinalBlock(encryptedData, 0, encryptedData.Length);

                return SerializationHelper.DataContractJsonDeserializeFromByteArray<T>(decyptedData);
            }
        }

        /// <summary>
        /// Returns a fresh random 16-byte IV, to be passed to both EncryptMessage and
        /// DecryptMessage.
        /// </summary>
        public static byte[] GenerateIV()
        {
            using (var cryptoProvider = new AesCryptoServiceProvider())
            {
                cryptoProvider.GenerateIV();
                return cryptoProvider.IV;
            }
        }
    }
}
