/*
 * Represents an inclusive run of IPv4 addresses stored as address bytes and yields each address
 * from start to end. Enumeration packs both ends into big-endian 32-bit numbers and counts upward.
 * It rebuilds each address by reversing the bytes that BitConverter gives on a little-endian
 * machine. RangeFromSubnet builds the host addresses between a subnet's network and broadcast
 * addresses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using ValteMex.Orion.Core.Models;
using ValteMex.Orion.Core.Models.Discovery;

namespace ValteMex.Orion.Discovery.Contract.Models
{
    public class IPAddressRange : IEnumerable<IPAddress>
    {
        private byte[] firstIP;
        private byte[] lastIP;

        public IPAddressRange(string startIP, string endIP)
        {
            if (startIP == null)
                throw new ArgumentNullException("startIP");
            if (endIP == null)
                throw new ArgumentNullException("endIP");

            // Parse throws FormatException on text that is not an address. Start need not be at or
            // below end; a reversed pair yields nothing.
            firstIP = IPAddress.Parse(startIP).GetAddressBytes();
            lastIP = IPAddress.Parse(endIP).GetAddressBytes();
        }

        public IPAddressRange(IPAddress startAddress, IPAddress endAddress)
        {
            if (startAddress == null)
                throw new ArgumentNullException("startIP");

            if (endAddress == null)
                throw new ArgumentNullException("endIP");

            this.firstIP = startAddress.GetAddressBytes();
            this.lastIP = endAddress.GetAddressBytes();
        }

        public IPAddress StartAddress
        {
            get{ return new IPAddress(firstIP);}
        }

        public IPAddress EndAddress
        {
            get { return new IPAddress(lastIP); }
        }

        public IEnumerable<IPAddress> GetAllIP()
        {
            return this.ToArray();
        }

        public IEnumerator<IPAddress> GetEnumerator()
        {
            uint start;
            uint end;
            this.GetStartEndAddressAsUint(out start, out end);

            uint ipPtr = start;
            while (ipPtr <= end)
            {
                var bytes = BitConverter.GetBytes(ipPtr);
                var ip = new IPAddress(new[]
					{
						bytes[3],
						bytes[2],
						bytes[1],
						bytes[0]
					});
                yield return ip;
                if (ipPtr == end)
                    break;
                ++ipPtr;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        private void GetStartEndAddressAsUint(out uint start, out uint end)
        {
            var firstIp = this.firstIP;
            var lastIp = this.lastIP;

            uint startAddress = ((uint)firstIp[0] << 24)
                                       + ((uint)firstIp[1] << 16)
                                       + ((uint)firstIp[2] << 8)
                                       + firstIp[3];

            uint endAddress = ((uint)lastIp[0] << 24)
                                       + ((uint)lastIp[1] << 16)
                                       + ((uint)lastIp[2] << 8)
                                       + lastIp[3];

            start = startAddress;
            end = endAddress;
        }

        public static IPAddressRange RangeFromSubnet(IPAddress address, IPAddress mask)
        {
            if (address == null)
                throw new ArgumentNullException("address");
            if (mask == null)
                throw new ArgumentNullException("mask");

            var addressBytes = address.GetAddressBytes();
            var maskBytes = mask.GetAddressBytes();

            // First bytes of 128 and up make this int negative, but the casts below keep the same
            // bits.
            int ipAdress = (addressBytes[0] << 24)
                     + (addressBytes[1] << 16)
                     + (addressBytes[2] << 8)
                     + addressBytes[3];

            UInt32 longMask = ((uint)maskBytes[0] << 24)
                     + ((uint)maskBytes[1] << 16)
                     + ((uint)maskBytes[2] << 8)
                     + maskBytes[3];

            uint start = ((uint) ipAdress & longMask) + 1;
            int end = (ipAdress | (~(int) longMask)) -  1;

            var startBytes = BitConverter.GetBytes(start);
            var endBytes = BitConverter.GetBytes((uint) end);

            var startAddress = new IPAddress(new[]
                {
                    startBytes[3],
                    startBytes[2],
                    startBytes[1],
                    startBytes[0]
                });

            var endAddress = new IPAddress(new[]
					{
						endBytes[3],
						endBytes[2],
						endBytes[1],
						endBytes[0]
					});

            return new IPAddressRange(startAddress, endAddress);
        }

        public static IPAddressRange RangeFromSubnet(Subnet subnet)
        {
            if (subnet == null)
                throw new ArgumentNullException("subnet");

            var parsedSubnet = IPAddress.Parse(subnet.SubnetIP);
            var mask = IPAddress.Parse(subnet.SubnetMask);

            return RangeFromSubnet(parsedSubnet, mask);
        }

        public override string ToString()
        {
            return string.Format("{0}-{1}", new IPAddress(firstIP).ToString(), new IPAddress(lastIP).ToString());
        }
    }
}
