using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Mono.Security.X509;

namespace ValteMex.NTM.Security
{
    /// <summary>
    /// The product's self-signed certificate, with its private key, in the local machine's personal store.
    /// </summary>
    internal class DefaultCertHandler : ICertHandler
    {
        private const string SubjectName = "CN=ValteMex Network Topology Mapper";

        public bool CheckExistance()
        {
            var store = new System.Security.Cryptography.X509Certificates.X509Store(StoreName.My, StoreLocation.LocalMachine);
            store.Open(OpenFlags.ReadOnly);
            try
            {
                return store.Certificates.Find(X509FindType.FindBySubjectDistinguishedName, SubjectName, false).Count > 0;
            }
            finally
            {
                store.Close();
            }
        }

        public void Install()
        {
            using (var key = new RSACryptoServiceProvider(2048))
            {
                var builder = new X509CertificateBuilder(3)
                {
                    SerialNumber = Guid.NewGuid().ToByteArray(),
                    IssuerName = SubjectName,
                    SubjectName = SubjectName,
                    NotBefore = DateTime.UtcNow.AddDays(-1),
                    NotAfter = DateTime.UtcNow.AddYears(10),
                    SubjectPublicKey = key,
                    Hash = "SHA256"
                };

                // The key travels with the certificate through a password-protected PKCS#12 blob.
                string password = Guid.NewGuid().ToString();
                var pkcs12 = new PKCS12 { Password = password };
                pkcs12.AddCertificate(new Mono.Security.X509.X509Certificate(builder.Sign(key)));
                pkcs12.AddPkcs8ShroudedKeyBag(key);

                var certificate = new X509Certificate2(pkcs12.GetBytes(), password,
                    X509KeyStorageFlags.MachineKeySet | X509KeyStorageFlags.PersistKeySet);

                var store = new System.Security.Cryptography.X509Certificates.X509Store(StoreName.My, StoreLocation.LocalMachine);
                store.Open(OpenFlags.ReadWrite);
                try
                {
                    store.Add(certificate);
                }
                finally
                {
                    store.Close();
                }
            }
        }
    }
}
