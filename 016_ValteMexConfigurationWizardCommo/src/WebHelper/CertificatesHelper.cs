using System;
using System.Collections.Generic;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using ValteMex.Cryptography.X509Certificates;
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
            X509Certificate2 certificate = new CertificateFactory().CreateSelfSignedCertificate(commonName, true);

            log.InfoFormat("Created self-signed certificate '{0}' ({1}).", commonName, certificate.Thumbprint);
            return certificate.Thumbprint;
        }
    }
}
