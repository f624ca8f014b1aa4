/*
 * CheckExistance searches the local machine's personal store for the subject built from
 * CommonName, and Install passes that same CommonName to CertificateFactory to create a
 * self-signed certificate.
 */
using System.Security.Cryptography.X509Certificates;
using ValteMex.Cryptography.X509Certificates;

namespace ValteMex.NTM.Security
{
    /// <summary>
    /// The product's self-signed certificate, with its private key, in the local machine's personal store.
    /// </summary>
    internal class DefaultCertHandler : ICertHandler
    {
        private const string CommonName = "ValteMex-NTM";
        private const string SubjectName = "CN=" + CommonName;

        public bool CheckExistance()
        {
            var store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
            store.Open(OpenFlags.ReadOnly);
            try
            {
                // The subject must match exactly, and expired certificates count too, since
                // validOnly is false.
                return store.Certificates.Find(X509FindType.FindBySubjectDistinguishedName, SubjectName, false).Count > 0;
            }
            finally
            {
                // The store is closed in finally, so it is released even when Find throws.
                store.Close();
            }
        }

        public void Install()
        {
            new CertificateFactory().CreateSelfSignedCertificate(CommonName, true);
        }
    }
}
