/*
 * Lazily turns an IP address range into discovered endpoints. Each enumeration walks AddressRange
 * and yields a fresh DiscoveredEndpoint per address, named by the address text and carrying the
 * range's HopLeftCount. Start and end addresses come straight from the range.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using ValteMex.Orion.Discovery.Contract.Interfaces;
using ValteMex.Orion.Discovery.Contract.Models;

namespace ValteMex.Orion.Discovery.Contract
{
    public class DiscoveredEndpointRange : IEnumerable<DiscoveredEndpoint>, IAddressRangeProvider
    {
        public DiscoveredEndpointRange(IPAddressRange addressRange, int hopLeftCount)
        {
            if (addressRange == null)
                throw new ArgumentNullException("addressRange");

            AddressRange = addressRange;
            HopLeftCount = hopLeftCount;
        }

        #region IEnumerable<DiscoveredEndpoint> Members

        public IEnumerator<DiscoveredEndpoint> GetEnumerator()
        {
            // New endpoint objects are built on every pass, so enumerating twice gives distinct
            // instances; a range of three addresses yields three endpoints with the same hop
            // count.
            foreach (var address in AddressRange)
                yield return new DiscoveredEndpoint(address.ToString()) { IPAddress = address, HopLeftCount = HopLeftCount };
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        #region IAddressRangeProvider Members


        public IPAddress StartAddress
        {
            get { return AddressRange.StartAddress; }
        }

        public IPAddress EndAddress
        {
            get { return AddressRange.EndAddress; }
        }

        #endregion

        public IPAddressRange AddressRange { get; private set; }
        public int HopLeftCount { get; private set; }
    }
}
