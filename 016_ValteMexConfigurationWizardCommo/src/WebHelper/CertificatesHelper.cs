using System;
using System.Collections.Generic;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using ValteMex.Logging;

namespace ValteMex.ConfigurationWizard.Common
{
    /// <summary>
    /// Works on the certificates of the computer's personal store (LocalMachine\My), where the
    /// certificates for the website's HTTPS binding are kept.
    /// </summary>
    public class CertificatesHelper : ICertificatesHelper
    {
        private static readonly Log log = new Log();

        public IEnumerable<CertificateItem> GetInstalledCertificateNames()
        {
            var items = new List<CertificateItem>();
            var store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
            store.Open(OpenFlags.ReadOnly);
            try
            {
                foreach (X509Certificate2 certificate in store.Certificates)
                {
                    string commonName = certificate.GetNameInfo(X509NameType.SimpleName, false);
                    items.Add(new CertificateItem
                    {
                        Name = string.IsNullOrEmpty(certificate.FriendlyName) ? commonName : certificate.FriendlyName,
                        Hash = certificate.Thumbprint,
                        CommonName = commonName
                    });
                }
            }
            finally
            {
                store.Close();
            }
            return items;
        }

        /// <summary>
        /// How well the certificate's name fits this server, e.g. for host "orion" in domain
        /// "corp.example": "orion.corp.example" is FQDN, "*.corp.example" Wildcard | Warning,
        /// "orion" Internal | Warning, "10.0.0.5" IP | Warning and "web.other.example"
        /// NotMatch | Warning.
        /// </summary>
        public CertificateGroup GetCertGroup(string commonName, string hostName, string domain)
        {
            IPAddress address;
            string fqdn = string.IsNullOrEmpty(domain) ? hostName : hostName + "." + domain;
            if (IPAddress.TryParse(commonName, out address))
                return CertificateGroup.IP | CertificateGroup.Warning;

            if (string.Equals(commonName, fqdn, StringComparison.OrdinalIgnoreCase) && !string.IsNullOrEmpty(domain))
                return CertificateGroup.FQDN;

            if (commonName.StartsWith("*.", StringComparison.Ordinal))
            {
                return string.Equals(commonName.Substring(2), domain, StringComparison.OrdinalIgnoreCase)
                    ? CertificateGroup.Wildcard | CertificateGroup.Warning
                    : CertificateGroup.Wildcard | CertificateGroup.NotMatch | CertificateGroup.Warning;
            }

            if (string.Equals(commonName, hostName, StringComparison.OrdinalIgnoreCase))
                return CertificateGroup.Internal | CertificateGroup.Warning;

            return CertificateGroup.NotMatch | CertificateGroup.Warning;
        }

        /// <summary>
        /// Creates a server certificate for the name (RSA 2048, SHA-256, valid ten years), stores it
        /// with its private key in LocalMachine\My and returns its thumbprint.
        /// </summary>
        public string CreateSelfSignedCert(string commonName)
        {
            var random = new SecureRandom();
            var keyGenerator = new RsaKeyPairGenerator();
            keyGenerator.Init(new KeyGenerationParameters(random, 2048));
            AsymmetricCipherKeyPair keys = keyGenerator.GenerateKeyPair();

            var name = new X509Name("CN=" + commonName);
            var generator = new Org.BouncyCastle.X509.X509V3CertificateGenerator();
            generator.SetSerialNumber(BigInteger.ProbablePrime(120, random));
            generator.SetIssuerDN(name);
            generator.SetSubjectDN(name);
            generator.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            generator.SetNotAfter(DateTime.UtcNow.AddYears(10));
            generator.SetPublicKey(keys.Public);
            generator.AddExtension(X509Extensions.ExtendedKeyUsage, false, new ExtendedKeyUsage(KeyPurposeID.id_kp_serverAuth));
            generator.AddExtension(X509Extensions.SubjectAlternativeName, false, new GeneralNames(new GeneralName(GeneralName.DnsName, commonName)));
            Org.BouncyCastle.X509.X509Certificate generated = generator.Generate(new Asn1SignatureFactory("SHA256WITHRSA", keys.Private, random));

            // The key travels to the store through a PKCS#12 blob, as an imported certificate would; the
            // entry's alias becomes the certificate's friendly name.
            var pkcs12 = new Pkcs12StoreBuilder().Build();
            var entry = new X509CertificateEntry(generated);
            pkcs12.SetCertificateEntry(commonName, entry);
            pkcs12.SetKeyEntry(commonName, new AsymmetricKeyEntry(keys.Private), new[] { entry });
            byte[] blob;
            using (var stream = new System.IO.MemoryStream())
            {
                pkcs12.Save(stream, new char[0], random);
                blob = stream.ToArray();
            }

            var certificate = new X509Certificate2(blob, string.Empty, X509KeyStorageFlags.MachineKeySet | X509KeyStorageFlags.PersistKeySet | X509KeyStorageFlags.Exportable);
            var store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
            store.Open(OpenFlags.ReadWrite);
            try
            {
                store.Add(certificate);
            }
            finally
            {
                store.Close();
            }

            log.InfoFormat("Created self-signed certificate '{0}' ({1}).", commonName, certificate.Thumbprint);
            return certificate.Thumbprint;
        }
    }
}
