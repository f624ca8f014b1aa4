/*
 * Wraps an XML element in an XML Encryption EncryptedData element and unwraps it again. RSAEncrypt
 * generates an AES-256 session key, encrypts the element with it, and embeds the session key in
 * the KeyInfo, encrypted with RSA PKCS#1 v1.5 padding and labelled with the key name. RSADecrypt
 * finds the key with that label, decrypts the session key with the RSA key and then decrypts the
 * element, so both calls need the same key name and a matching RSA key pair.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;

namespace ValteMex.JobEngine.Security
{
    /// <summary>
    /// XML encryption of credential data: the element is encrypted with a fresh AES key, and that
    /// key is encrypted with RSA under the given key name.
    /// </summary>
    public static class XmlEncryptionHelper
    {
        public static XmlElement RSAEncrypt(XmlElement element, string keyName, RSA rsa)
        {
            if (element == null) throw new ArgumentNullException("element");
            if (rsa == null) throw new ArgumentNullException("rsa");

            // RijndaelManaged with a 256-bit key and its default 128-bit block is AES-256, and
            // each call gets a new random key.
            using (var sessionKey = new RijndaelManaged { KeySize = 256 })
            {
                var encryptedKey = new EncryptedKey
                {
                    CipherData = new CipherData(EncryptedXml.EncryptKey(sessionKey.Key, rsa, false)),
                    EncryptionMethod = new EncryptionMethod(EncryptedXml.XmlEncRSA15Url)
                };
                // RSADecrypt chooses the encrypted key by comparing this name with its own keyName
                // argument.
                encryptedKey.KeyInfo.AddClause(new KeyInfoName(keyName));

                var encryptedData = new EncryptedData
                {
                    Type = EncryptedXml.XmlEncElementUrl,
                    EncryptionMethod = new EncryptionMethod(EncryptedXml.XmlEncAES256Url)
                };
                encryptedData.KeyInfo.AddClause(new KeyInfoEncryptedKey(encryptedKey));
                // The false argument encrypts the whole element rather than only its content,
                // which matches the XmlEncElementUrl type set above.
                encryptedData.CipherData.CipherValue = new EncryptedXml().EncryptData(element, sessionKey, false);

                return encryptedData.GetXml();
            }
        }

        public static XmlElement RSADecrypt(XmlElement encryptedElement, string keyName, RSA rsa)
        {
            if (encryptedElement == null) throw new ArgumentNullException("encryptedElement");
            if (rsa == null) throw new ArgumentNullException("rsa");

            var encryptedData = new EncryptedData();
            encryptedData.LoadXml(encryptedElement);
            // If there are several encrypted keys, the first one whose KeyInfoName equals keyName
            // is used, and the match is case-sensitive.
            KeyInfoEncryptedKey encryptedKey = encryptedData.KeyInfo.OfType<KeyInfoEncryptedKey>()
                .FirstOrDefault(n => n.EncryptedKey.KeyInfo.OfType<KeyInfoName>().Any(k => k.Value == keyName));
            if (encryptedKey == null)
            {
                throw new CryptographicException(string.Format("The data is not encrypted for key '{0}'.", keyName));
            }

            byte[] key = EncryptedXml.DecryptKey(encryptedKey.EncryptedKey.CipherData.CipherValue, rsa, false);
            using (var sessionKey = new RijndaelManaged { Key = key })
            {
                var document = new XmlDocument { PreserveWhitespace = true };
                // The decrypted bytes are read as UTF-8 text and parsed into a new document that
                // keeps whitespace, so the returned element belongs to that document and not to
                // the caller's.
                document.LoadXml(Encoding.UTF8.GetString(new EncryptedXml().DecryptData(encryptedData, sessionKey)));
                return document.DocumentElement;
            }
        }
    }
}
