using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Xunit;

namespace ValteMex.ConfigurationWizard.Common.Tests
{
    public class CertificatesHelperTests
    {
        [Fact]
        public void CreateSelfSignedCert_StoresACertificateThatIsThenFound()
        {
            var helper = new CertificatesHelper();
            string thumbprint = helper.CreateSelfSignedCert("wizard-test.corp.example");
            try
            {
                var item = Assert.Single(helper.GetInstalledCertificateNames(), c => c.Hash == thumbprint);
                Assert.Equal("wizard-test.corp.example", item.CommonName);
                Assert.Equal("wizard-test.corp.example", item.Name);
            }
            finally
            {
                var store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
                store.Open(OpenFlags.ReadWrite);
                foreach (var certificate in store.Certificates.Find(X509FindType.FindByThumbprint, thumbprint, false).Cast<X509Certificate2>())
                    store.Remove(certificate);
                store.Close();
            }
        }

        [Fact]
        public void GetCertGroup_ClassifiesTheNameAgainstThisServer()
        {
            var helper = new CertificatesHelper();

            Assert.Equal(CertificateGroup.FQDN, helper.GetCertGroup("orion.corp.example", "orion", "corp.example"));
            Assert.Equal(CertificateGroup.Wildcard | CertificateGroup.Warning, helper.GetCertGroup("*.corp.example", "orion", "corp.example"));
            Assert.Equal(CertificateGroup.Wildcard | CertificateGroup.NotMatch | CertificateGroup.Warning, helper.GetCertGroup("*.other.example", "orion", "corp.example"));
            Assert.Equal(CertificateGroup.Internal | CertificateGroup.Warning, helper.GetCertGroup("ORION", "orion", "corp.example"));
            Assert.Equal(CertificateGroup.IP | CertificateGroup.Warning, helper.GetCertGroup("127.0.0.1", "orion", "corp.example"));
            Assert.Equal(CertificateGroup.NotMatch | CertificateGroup.Warning, helper.GetCertGroup("web.other.example", "orion", "corp.example"));
        }
    }
}
