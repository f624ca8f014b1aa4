/*
 * Wraps a non-null IPAddress as an endpoint address, passing the kind name "IPAddress" to the base
 * class and delegating ToString and GetHashCode to the wrapped address.
 */
using System.Net;

namespace ValteMex.Common.Security
{
    public class EndpointIPAddress : EndpointAddressBase
    {
        #region Public properties
        public IPAddress IPAddress { get; private set; }
        #endregion Public properties

        #region Public methods
        public override string ToString()
        {
            return IPAddress.ToString();
        }

        public override int GetHashCode()
        {
            return IPAddress.GetHashCode();
        }
        #endregion Public methods

        #region Constructor
        public EndpointIPAddress(IPAddress ipAddress)
            :base("IPAddress")
        {
            // Rejecting null here means ToString and GetHashCode can dereference the address later
            // without a check.
            if (ipAddress == null)
            {
                throw new System.ArgumentNullException("ipAddress");
            }
            IPAddress = ipAddress;
        }
        #endregion Constructor
    }
}
