/*
 * Credential handler whose key pair comes from a certificate looked up once, at construction, in a
 * local machine store. The public key is exported as RSA XML without private parameters, and the
 * private key is exposed as an RSACryptoServiceProvider.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;

namespace ValteMex.JobEngine.Scheduling
{
    /// <summary>
    /// Uses the key pair of the first certificate in the local machine store whose subject matches
    /// the pattern.
    /// </summary>
    internal class CertificateCredentialHandler : CredentialHandlerBase
    {
        private readonly X509Certificate2 certificate;

        public CertificateCredentialHandler(string certificateFindPattern, string certificateStoreName)
        {
            if (certificateFindPattern == null) throw new ArgumentNullException("certificateFindPattern");
            if (certificateStoreName == null) throw new ArgumentNullException("certificateStoreName");

            // The lookup runs here, so a missing certificate throws from the constructor rather
            // than on first use.
            certificate = FindCertificate(certificateFindPattern, certificateStoreName);
        }

        protected X509Certificate2 Certificate
        {
            get { return certificate; }
        }

        protected override string PublicKey
        {
            get { return certificate.PublicKey.Key.ToXmlString(false); }
        }

        protected override RSACryptoServiceProvider PrivateKey
        {
            get { return (RSACryptoServiceProvider)certificate.PrivateKey; }
        }

        internal static X509Certificate2 FindCertificate(string certificateFindPattern, string certificateStoreName)
        {
            var store = new X509Store(certificateStoreName, StoreLocation.LocalMachine);
            // OpenExistingOnly makes Open throw when the named store does not exist, instead of
            // creating it.
            store.Open(OpenFlags.ReadOnly | OpenFlags.OpenExistingOnly);
            try
            {
                // The pattern is taken literally except for {0}, which becomes a wildcard;
                // Regex.Escape turns { into \{ and leaves }. Example: 'CN=host{0}' becomes
                // 'CN=host.*', matched case-insensitively anywhere in the subject.
                var pattern = new Regex(Regex.Escape(certificateFindPattern).Replace(@"\{0}", ".*"), RegexOptions.IgnoreCase);
                // Only certificates with a private key qualify, and the first match in store order
                // is used.
                X509Certificate2 found = store.Certificates.Cast<X509Certificate2>()
                    .FirstOrDefault(n => n.HasPrivateKey && pattern.IsMatch(n.Subject));
                if (found == null)
                {
                    throw new ApplicationException(string.Format("No certificate with subject '{0}' and a private key found in store '{1}'.",
                        certificateFindPattern, certificateStoreName));
                }
                return found;
            }
            finally
            {
                store.Close();
            }
        }
    }
}
