/*
 * Approves every server certificate by returning true from the certificate check, whatever problem
 * code it is given.
 */
using System.Security.Cryptography.X509Certificates;
using System.Net;

namespace ValteMex.VIM.VMware.Util.SSLPolicy
{
    public class TrustAllCertificatePolicy : ICertificatePolicy
    {
        public TrustAllCertificatePolicy()
        {

        }

        public bool CheckValidationResult(ServicePoint sp, X509Certificate cert, WebRequest req, int problem)
        {
            return true;
        }
    }
}
