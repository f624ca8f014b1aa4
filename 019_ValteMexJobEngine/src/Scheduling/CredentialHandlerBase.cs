/*
 * Decrypts job credentials with an RSA key pair that subclasses provide through the abstract
 * PublicKey and PrivateKey properties, and GetPublicKey exposes the public half. One overload
 * decrypts a JobCredential's base64 user name and password, and the other decrypts a Credential's
 * XML data; TransformCredentialInJob applies the second to a job in place. A
 * CryptographicException from either becomes a JobEngineCryptographicException with the original
 * as its inner exception.
 */
using System;
using System.Security.Cryptography;
using ValteMex.JobEngine.Security;
using ValteMex.JobEngine.Engine;

namespace ValteMex.JobEngine.Scheduling
{
    internal abstract class CredentialHandlerBase : ICredentialHandler 
    {
        /// <summary>
        /// Only ValteMex credentials are decrypted; other types are returned unchanged. The user
        /// name and password must be base64 RSA ciphertext of UTF-16 text.
        /// </summary>
        public JobCredential TransformCredential(JobCredential cred)
        {
            if (cred.CredentialType != JobCredentialType.ValteMexCredential)
                return cred;

            // A ValteMex credential whose user name isn't marked encrypted is rejected before any
            // key is loaded.
            if (cred.UserName.SecurityType != SecurityType.Encrypted)
            {
                throw new ArgumentException("credentials cannot be plain text");
            }

            try
            {
                var encoder = new System.Text.UnicodeEncoding();

                var provider = PrivateKey;

                // The false argument selects PKCS#1 v1.5 padding rather than OAEP, so the
                // ciphertext must have been produced with the same padding.
                string username = encoder.GetString(provider.Decrypt(Convert.FromBase64String(cred.UserName.UserName), false));

                string password = encoder.GetString(provider.Decrypt(Convert.FromBase64String(cred.UserName.Password), false));

                UserNameCredential innerCred = new UserNameCredential(username, password);
                JobCredential jc = new JobCredential(innerCred);
                return jc;
            }
            catch (CryptographicException ce)
            {
                throw new JobEngineCryptographicException("The decryption of the credentials failed.", ce);
            }
        }

        /// <summary>
        /// Throws ArgumentNullException for null; otherwise decrypts the data using the key name
        /// rsaKey and keeps the original credential type.
        /// </summary>
        public Credential TransformCredential(Credential cred)
        {
            if (cred == null)
                throw new ArgumentNullException("cred");
            try
            {
                var provider = PrivateKey;
                var decryptedValues = XmlEncryptionHelper.RSADecrypt(cred.Data, "rsaKey", provider);
                
                Credential decCred = new Credential(decryptedValues, cred.CredentialType);
                return decCred;
            }
            catch (CryptographicException ce)
            {
                throw new JobEngineCryptographicException("The decryption of the credentials failed.", ce);
            }
        }

        public string GetPublicKey()
        {
            return PublicKey;
        }

        /// <summary>
        /// Decrypts the job's credential in place, so it can be passed on to an engine with other
        /// keys.
        /// </summary>
        public void TransformCredentialInJob(JobDescription job)
        {
            if (job == null)
                throw new ArgumentNullException("job");

            // Only data named EncryptedData is replaced; the Empty credential and any other data
            // are left as they are.
            if (job.Credential != Credential.Empty && job.Credential.Data.Name == "EncryptedData")
            {
                job.Credential = TransformCredential(job.Credential);
            }
        }

        protected abstract string PublicKey { get; }
        protected abstract RSACryptoServiceProvider PrivateKey { get; }
    }
}
