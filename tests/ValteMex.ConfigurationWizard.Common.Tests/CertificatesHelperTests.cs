/*
 * Tests the configuration wizard's certificate handling. It creates a self-signed certificate in
 * the machine's personal store and finds it again, checks that its private key is usable from
 * another process, and sorts certificate names into groups against a host name and domain. The
 * first two tests change the real LocalMachine store, and each removes the certificate it created
 * by thumbprint in its finally block.
 */
using System.Diagnostics;
using System.IO;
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
            // The returned value is the certificate's thumbprint, which
            // GetInstalledCertificateNames reports as Hash.
            string thumbprint = helper.CreateSelfSignedCert("wizard-test.corp.example");
            try
            {
                // Exactly one listed certificate may carry the thumbprint.
                var item = Assert.Single(helper.GetInstalledCertificateNames(), c => c.Hash == thumbprint);
                Assert.Equal("wizard-test.corp.example", item.CommonName);
                Assert.Equal("wizard-test.corp.example", item.Name);
            }
            finally
            {
                var store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
                store.Open(OpenFlags.ReadWrite);
                // Passing false for validOnly also finds the self-signed certificate, which has no
                // trusted chain.
                foreach (var certificate in store.Certificates.Find(X509FindType.FindByThumbprint, thumbprint, false).Cast<X509Certificate2>())
                    store.Remove(certificate);
                store.Close();
            }
        }

        [Fact]
        public void CreateSelfSignedCert_StoresThePrivateKey_ThatANewProcessFindsInTheMachineStore()
        {
            string thumbprint = new CertificatesHelper().CreateSelfSignedCert("wizard-key-test.corp.example");
            string script = Path.GetTempFileName();
            try
            {
                // The script runs in a separate process, so it sees only what was saved in the
                // store: it encrypts a word with the public key, decrypts it with the private key,
                // and prints HasPrivateKey and the result.
                File.WriteAllText(script, "using System.Security.Cryptography; using System.Security.Cryptography.X509Certificates; using System.Text;\n" +
                    "var store = new X509Store(StoreName.My, StoreLocation.LocalMachine); store.Open(OpenFlags.ReadOnly);\n" +
                    "var c = store.Certificates.Find(X509FindType.FindByThumbprint, \"" + thumbprint + "\", false)[0];\n" +
                    "var secret = ((RSA)c.PublicKey.Key).Encrypt(Encoding.UTF8.GetBytes(\"secret\"), RSAEncryptionPadding.OaepSHA1);\n" +
                    "Console.Write(c.HasPrivateKey + \" \" + Encoding.UTF8.GetString(((RSA)c.PrivateKey).Decrypt(secret, RSAEncryptionPadding.OaepSHA1)));\n");
                // Output is redirected so the script's console text can be compared below; the
                // csharp tool must be on the path.
                var process = Process.Start(new ProcessStartInfo("csharp", script) { UseShellExecute = false, RedirectStandardOutput = true });
                process.WaitForExit(60000);

                // "True secret" shows the key was found and decrypts what the public key
                // encrypted.
                Assert.Equal("True secret", process.StandardOutput.ReadToEnd().Trim());
            }
            finally
            {
                File.Delete(script);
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

            // Only a name equal to host plus domain is classed FQDN without a warning; every other
            // case below adds Warning.
            Assert.Equal(CertificateGroup.FQDN, helper.GetCertGroup("orion.corp.example", "orion", "corp.example"));
            // A wildcard for the server's own domain is Wildcard; one for another domain also gets
            // NotMatch.
            Assert.Equal(CertificateGroup.Wildcard | CertificateGroup.Warning, helper.GetCertGroup("*.corp.example", "orion", "corp.example"));
            Assert.Equal(CertificateGroup.Wildcard | CertificateGroup.NotMatch | CertificateGroup.Warning, helper.GetCertGroup("*.other.example", "orion", "corp.example"));
            // The bare host name matches regardless of case and is classed Internal.
            Assert.Equal(CertificateGroup.Internal | CertificateGroup.Warning, helper.GetCertGroup("ORION", "orion", "corp.example"));
            Assert.Equal(CertificateGroup.IP | CertificateGroup.Warning, helper.GetCertGroup("127.0.0.1", "orion", "corp.example"));
            Assert.Equal(CertificateGroup.NotMatch | CertificateGroup.Warning, helper.GetCertGroup("web.other.example", "orion", "corp.example"));
        }
    }
}
