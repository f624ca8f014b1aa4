/*
 * Validates X.509 certificates presented to the job engine: the simple name taken from the
 * certificate's subject must equal AllowedMachineName, ignoring case. A null certificate throws
 * ArgumentNullException, and a mismatch throws SecurityTokenValidationException naming the
 * subject.
 */
using System;
using System.IdentityModel.Selectors;
using System.IdentityModel.Tokens;
using System.Security.Cryptography.X509Certificates;

namespace ValteMex.JobEngine.Security
{
    /// <summary>
    /// Accepts only the job engine's own service certificate, whose subject is the allowed
    /// machine name.
    /// </summary>
    public class JobEngineCertVerifier : X509CertificateValidator
    {
        public const string AllowedMachineName = "ValteMex-JobEngine";

        public override void Validate(X509Certificate2 certificate)
        {
            if (certificate == null) throw new ArgumentNullException("certificate");

            // Example: a simple name of 'valtemex-jobengine' passes, and any other name fails.
            if (!string.Equals(certificate.GetNameInfo(X509NameType.SimpleName, false), AllowedMachineName, StringComparison.OrdinalIgnoreCase))
            {
                throw new SecurityTokenValidationException(string.Format("Certificate '{0}' is not a job engine certificate.", certificate.Subject));
            }
        }
    }
}
