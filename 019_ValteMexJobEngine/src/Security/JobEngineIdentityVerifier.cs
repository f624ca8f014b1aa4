using System.IdentityModel.Claims;
using System.IdentityModel.Policy;
using System.ServiceModel;
using System.ServiceModel.Security;

namespace ValteMex.JobEngine.Security
{
    /// <summary>
    /// A router host is trusted when it presents the job engine's certificate name, whatever host
    /// name the client used to reach it.
    /// </summary>
    internal class JobEngineIdentityVerifier : IdentityVerifier
    {
        public override bool CheckAccess(EndpointIdentity identity, AuthorizationContext authContext)
        {
            foreach (ClaimSet claimSet in authContext.ClaimSets)
            {
                if (claimSet.ContainsClaim(Claim.CreateDnsClaim(JobEngineCertVerifier.AllowedMachineName)))
                    return true;
            }
            return false;
        }

        public override bool TryGetIdentity(EndpointAddress reference, out EndpointIdentity identity)
        {
            identity = new DnsEndpointIdentity(JobEngineCertVerifier.AllowedMachineName);
            return true;
        }
    }
}
