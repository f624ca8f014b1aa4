/*
 * Instance implementation of IAddressResolutionService that passes each call unchanged to the
 * static AddressResolutionHelper. Code can therefore depend on the interface rather than on the
 * static class.
 */
using System.Net;
using System.Threading.Tasks;

namespace ValteMex.Orion.Pollers.Framework
{
    public class AddressResolutionService : IAddressResolutionService
    {
        public IPAddress LookupAddress(string hostname, IPAddress currentIP, int preferedAddressType)
        {
            return AddressResolutionHelper.LookupAddress(hostname, currentIP, preferedAddressType);
        }

        /// <summary>
        /// Hands back the helper's task without awaiting it, so completion and faults come straight
        /// from the helper.
        /// </summary>
        public Task<IPAddress> LookupAddressAsync(string hostname, IPAddress currentIP, int preferedAddressType)
        {
            return AddressResolutionHelper.LookupAddressAsync(hostname, currentIP, preferedAddressType);

        }

        public string LookupName(IPAddress ipAddress, string currentHostName, bool useNetBios)
        {
            return AddressResolutionHelper.LookupName(ipAddress, currentHostName, useNetBios);
        }

        public Task<string> LookupNameAsync(IPAddress ipAddress, string currentHostName, bool useNetBios)
        {
            return AddressResolutionHelper.LookupNameAsync(ipAddress, currentHostName, useNetBios);
        }
    }
}
