/*
 * Holds one required primary address plus a list of addresses for an endpoint; both must be
 * non-null, and the list is stored as passed.
 */
using System;
using System.Collections.Generic;

namespace ValteMex.Common.Security
{
    public class AddressableEndpoint
    {
        public List<EndpointAddressBase> Addresses { get; private set; }

        public EndpointAddressBase PrimaryAddress { get; private set; }

        public AddressableEndpoint(EndpointAddressBase primaryAddress, List<EndpointAddressBase> addresses)
        {
            if (primaryAddress == null) throw new ArgumentNullException("primaryAddress");
            if (addresses == null) throw new ArgumentNullException("addresses");

            this.PrimaryAddress = primaryAddress;
            this.Addresses = addresses;
        }
    }
}
