/*
 * Discovery target given as an address and a mask, which are serialized. It finds the usable host
 * range by packing both into 32-bit numbers and masking off the network and broadcast addresses.
 * StartAddress, EndAddress and enumeration recompute this from IP and Mask on every call, so a
 * change to either property takes effect at once.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Runtime.Serialization;
using System.Linq;
using ValteMex.Orion.Discovery.Contract.Interfaces;

namespace ValteMex.Orion.Discovery.Contract.Models
{
    [DataContract(Namespace = "http://schemas.valtemex.com/2008/Orion", Name = "SubnetTarget")]
    [System.Serializable]
    public class SubnetTarget : DiscoveryTargetBase, IAddressRangeProvider, IEnumerable<IPAddress>
    {
        public SubnetTarget()
        {
            this.IP = IPAddress.None;
            this.Mask = IPAddress.None;
        }

        public SubnetTarget(string ip, string mask)
        {
            if (string.IsNullOrEmpty(ip))
                throw new System.ArgumentException("ip");

            if (string.IsNullOrEmpty(mask))
                throw new System.ArgumentException("mask");

            try
            {
                this.IP = System.Net.IPAddress.Parse(ip);
                this.Mask = System.Net.IPAddress.Parse(mask);
            }
            catch (FormatException ex)
            {
                throw new FormatException(string.Format("Unable to parse subnet with IP [{0}] and mask [{1}]", ip, mask), ex);
            }
        }

        [DataMember]
        public IPAddress IP { get; set; }

        [DataMember]
        public IPAddress Mask { get; set; }

        public override List<IPAddress> EnumarateIpAdressess()
        {
            return this.ToList();
        }

        /// <summary>
        /// Reversing BitConverter's little-endian bytes puts the most significant byte first; for
        /// example, 0xC0A80101 becomes 192.168.1.1.
        /// </summary>
        private IPAddress UintToAddress(uint ipPtr)
        {
            var bytes = BitConverter.GetBytes(ipPtr);
            var ip = new IPAddress(new[]
                {
                    bytes[3],
                    bytes[2],
                    bytes[1],
                    bytes[0]
                });
            return ip;
        }

        private void GetStartEndAddressAsUint(out uint start, out uint end)
        {
            var address = this.IP.GetAddressBytes();
            var mask = this.Mask.GetAddressBytes();

            // First bytes of 128 and up make this int negative, but the uint casts below keep the
            // same bits, so the masking is unaffected.
            int ipAdress = (address[0] << 24)
                     + (address[1] << 16)
                     + (address[2] << 8)
                     + address[3];

            uint longMask = ((uint)mask[0] << 24)
                     + ((uint)mask[1] << 16)
                     + ((uint)mask[2] << 8)
                     + mask[3];

            uint startAddress = ((uint)ipAdress & longMask) + 1;
            uint endAddress = ((uint)ipAdress | ~longMask) - 1;

            start = startAddress;
            end = endAddress;
        }

        private void GetStartEndAddress(out IPAddress start, out IPAddress end)
        {
            uint startAddress;
            uint endAddress;

            GetStartEndAddressAsUint(out startAddress, out endAddress);

            start = UintToAddress(startAddress);
            end = UintToAddress(endAddress);
        }

        public IPAddress StartAddress
        {
            get
            {
                IPAddress start;
                IPAddress end;
                GetStartEndAddress(out start, out end);

                return start;
            }
        }

        public IPAddress EndAddress
        {
            get
            {
                IPAddress start;
                IPAddress end;
                GetStartEndAddress(out start, out end);

                return end;
            }
        }


        public int HopLeftCount
        {
            get { return 0; }
        }

        public IEnumerator<IPAddress> GetEnumerator()
        {
            // Each of these properties recomputes both bounds, so the work is done twice before
            // enumeration begins.
            var addressRange = new IPAddressRange(StartAddress, EndAddress);
            return addressRange.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
