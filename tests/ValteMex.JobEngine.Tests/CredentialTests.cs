/*
 * Checks that LocalCredentialHandler decrypts a credential encrypted with its own public key, and
 * that ScheduledJobStore.AddJob refuses a job whose credential was never encrypted. The socket
 * from JobEngineService.Lock is held by the using declaration until the method returns.
 */
using System;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Xml;
using ValteMex.JobEngine.Scheduling;
using ValteMex.TestSupport;
using Xunit;

namespace ValteMex.JobEngine.Tests
{
    public class CredentialTests
    {
        [Fact]
        public void OnlyCredentialsEncryptedWithTheSchedulersKeyAreAcceptedAndDecrypted()
        {
            // The handler's key container is the machine's, which a running engine creates and reads too.
            using Socket engineLock = JobEngineService.Lock();
            var handler = new LocalCredentialHandler();
            var publicKey = new RSACryptoServiceProvider();
            publicKey.FromXmlString(handler.GetPublicKey());
            var data = new XmlDocument();
            data.LoadXml("<login><user>scott</user></login>");

            // Passing a public key encrypts the data, so the credential's element becomes
            // EncryptedData; the handler's output keeps the credential type and the original user
            // element.
            var encrypted = new Credential(data.DocumentElement, "urn:test", publicKey);
            Assert.Equal("EncryptedData", encrypted.Data.Name);
            Credential decrypted = handler.TransformCredential(encrypted);
            Assert.Equal("urn:test", decrypted.CredentialType);
            Assert.Equal("scott", decrypted.Data["user"].InnerText);

            var store = new ScheduledJobStore(new InMemoryScheduledJobDal());
            // The same credential built without a key stays unencrypted, and AddJob is expected to
            // reject it with ArgumentException.
            var plain = new ScheduledJob(new JobDescription { TypeName = "T, A", Credential = new Credential(data.DocumentElement, "urn:test") }, TimeSpan.Zero, "net.tcp://127.0.0.1:1/x", null);
            Assert.Throws<ArgumentException>(() => store.AddJob(Guid.NewGuid(), plain));
        }
    }
}
