/*
 * Hands out a new proxy on each Create, each over a fresh certificate-based connection to the
 * stored host name that the proxy then owns; Dispose has nothing to release.
 */
using System;

namespace ValteMex.Orion.Core.Common.Swis
{
    public class SwisConnectionProxyFactory : IDisposable
    {
        private readonly string _hostname;

        public SwisConnectionProxyFactory(string hostname)
        {
            _hostname = hostname;
        }

        public SwisConnectionProxy Create()
        {
            return new SwisConnectionProxy(InformationServiceConnectionProvider.CreateConnectionForCertificateV3(_hostname));
        }

        public void Dispose()
        {
        }
    }
}
