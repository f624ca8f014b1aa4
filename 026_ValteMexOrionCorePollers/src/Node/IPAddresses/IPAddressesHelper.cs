using System;
using System.Net;
using ValteMex.Logging;

namespace ValteMex.Orion.Core.Pollers.Node.IPAddresses
{
    /// <summary>
    /// Finds the other addresses of a host through DNS: the name of the target address is looked
    /// up and all addresses of that name are returned.
    /// </summary>
    public class IPAddressesHelper
    {
        private static readonly Log log = new Log();

        /// <summary>
        /// Returns null when the lookup fails.
        /// </summary>
        public virtual IPAddress[] GetAddresses(IPAddress address)
        {
            try
            {
                return Dns.GetHostEntry(address).AddressList;
            }
            catch (Exception ex)
            {
                log.DebugFormat("Unable to get addresses of {0}: {1}", address, ex.Message);
                return null;
            }
        }
    }
}
