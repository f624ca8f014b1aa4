using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using ValteMex.JobEngine.Configuration;
using ValteMex.JobEngine.Scheduling;

namespace ValteMex.JobEngine.Security
{
    /// <summary>
    /// Protects job credentials with the certificate all engines of one installation share. The
    /// same certificate gives the user name and password the engines log on to each other with.
    /// </summary>
    internal class JobEngineCredentialHandler : CertificateCredentialHandler
    {
        private const string CertificateStoreName = "My";
        private const string UserName = "JobEngine";

        public JobEngineCredentialHandler()
            : base(JobSchedulerSettings.GetSection().CertificateFindPattern, CertificateStoreName)
        {
        }

        /// <summary>
        /// The password is the SHA-256 hash of the shared certificate's public key, so every engine
        /// holding the certificate computes the same one. Throws ApplicationException without the
        /// certificate.
        /// </summary>
        public static void GetHashedCredentials(out string username, out string password)
        {
            X509Certificate2 certificate = FindCertificate(JobSchedulerSettings.GetSection().CertificateFindPattern, CertificateStoreName);
            using (var sha = SHA256.Create())
            {
                username = UserName;
                password = Convert.ToBase64String(sha.ComputeHash(certificate.GetPublicKey()));
            }
        }
    }
}
