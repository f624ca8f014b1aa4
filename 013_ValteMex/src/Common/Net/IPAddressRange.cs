using System;
using System.Net;
using System.Net.Sockets;
using System.Collections;

namespace ValteMex.Common.Net
{
    /// <summary>
    /// Class representing a Range of IP Addresses
    /// </summary>
    public class IPAddressRange
    {
        #region Members

        private IPAddress _from;
        private IPAddress _to;
        private decimal _count;

        #endregion

        #region Constructors
        /// <summary>
        /// Constructor an IPAddressRange
        /// </summary>
        /// <param name="addr">The IP range starting address</param>
        /// <param name="maskOrEnd">The mask or range ending address</param>
        /// <param name="isMask">True if maskOrEnd is a subnet mask, false if it is the range ending address</param>
        public IPAddressRange(IPAddress addr, IPAddress maskOrEnd, bool isMask)
        {
            if (addr == null)
                throw new ArgumentNullException("from");

            if (maskOrEnd == null)
                throw new ArgumentNullException("maskOrEnd");

            // The address and the mask or end address must be the same family, since the helpers
            // combine them byte by byte.
            if (addr.AddressFamily != maskOrEnd.AddressFamily)
                throw new ArgumentOutOfRangeException("maskOrEnd", "Address families of addr and maskOrEnd must match.");

            if (isMask)
            {
                _from = IPHelper.GetSubnetAddress(addr, maskOrEnd);
                _to = IPHelper.GetBroadcastAddress(addr, maskOrEnd);
            }
            else
            {

                _from = addr;
                _to = maskOrEnd;

                // When the end address is below the start, the two are swapped so that From is
                // never above To.
                if (!IPHelper.VerifyIncreasingByteArray(_from.GetAddressBytes(), _to.GetAddressBytes()))
                {
                    IPAddress temp = _from;
                    _from = _to;
                    _to = temp;
                }
            }
        }


        /// <summary>
        /// Constructor an IPAddressRange starting with a CIDR Mask
        /// </summary>
        /// <param name="addr">The IP range starting address</param>
        /// <param name="cidrMask">The CIDR subnet mask range ending address</param>
        public IPAddressRange(IPAddress addr, string cidrMask)
        {
            if (addr == null)
                throw new ArgumentNullException("from");

            if (!VerifyStringNotNullOrEmptyOrBlank(cidrMask))
                throw new ArgumentException("mask is invalid");

            // Building an IPAddress from the mask bytes rejects masks of the wrong length with an
            // ArgumentException.
            byte[] mask = IPHelper.GetMaskBytes(cidrMask, addr.AddressFamily);

            //Making sure mask was valid - will throw  an arugment exception if not
            IPAddress maskIpAddress = new IPAddress(mask);

            _from = IPHelper.GetSubnetAddress(addr.GetAddressBytes(), mask);
            _to = IPHelper.GetBroadcastAddress(addr.GetAddressBytes(), mask);

        }
        #endregion

        #region Methods

        /// <summary>
        /// Returns an enumerator for IPAddress instances based on the Range
        /// </summary>
        /// <returns>An enumerator for IPAddress instances</returns>
        public IEnumerator GetEnumerator()
        {
            return new IPAddressIndexer(this);
        }

        #endregion

        #region Properties

        /// <summary>
        /// The number of IPs in this IPAddressRange
        /// </summary>
        public decimal Count
        {
            get
            {
                // Zero means "not computed", so a cached zero gets computed again on each call.
                if (_count == 0)
                {
                    byte[] bFrom = _from.GetAddressBytes();
                    byte[] bTo = _to.GetAddressBytes();

                    if (_from.AddressFamily == AddressFamily.InterNetwork)
                    {
                        uint uFrom = 0;
                        uint uTo = 0;

                        foreach (byte temp in bFrom)
                        {
                            uFrom <<= 8;
                            uFrom += (uint)temp;
                        }

                        foreach (byte temp in bTo)
                        {
                            uTo <<= 8;
                            uTo += (uint)temp;
                        }

                        _count = (uTo - uFrom) + 1;
                    }
                    else if (_from.AddressFamily == AddressFamily.InterNetworkV6)
                    {
                        ulong upperFrom = 0;//higher 8 bytes of ipv6
                        ulong lowerFrom = 0;// lower 8 bytes of ipv6


                        ulong upperTo = 0;
                        ulong lowerTo = 0;

                        // Bytes 0 to 7 are collected into the variable named lower and bytes 8 to
                        // 15 into upper, whatever the names say.
                        for (int i = 0; i < 16; i++)
                        {
                            if (i < 8)
                            {
                                lowerFrom <<= 8;
                                lowerFrom += bFrom[i];
                            }
                            else
                            {
                                upperFrom <<= 8;
                                upperFrom += bFrom[i];
                            }
                        }

                        for (int i = 0; i < 16; i++)
                        {
                            if (i < 8)
                            {
                                lowerTo <<= 8;
                                lowerTo += bTo[i];
                            }
                            else
                            {
                                upperTo <<= 8;
                                upperTo += bTo[i];
                            }
                        }

                        // This result returns 0 without caching.
                        if (lowerTo < lowerFrom)
                        {
                            return 0;
                        }

                        if (upperFrom > upperTo)
                        {
                            _count = ((decimal)lowerTo - (decimal)lowerFrom) * 18446744073709551616m + (decimal)upperTo - (decimal)upperFrom + 1;
                        }
                        else
                        {
                            _count = ((decimal)lowerTo - (decimal)lowerFrom) * 18446744073709551616m + (decimal)upperTo - (decimal)upperFrom + 1;
                        }


                    }
                }
                return _count;
            }
        }


        private static bool VerifyStringNotNullOrEmptyOrBlank(string strParam)
        {
            if ((strParam == null) || (strParam == string.Empty)) return false;
            return strParam.Trim().Length > 0;
        }

        /// <summary>
        /// The from IPAddress of the range
        /// </summary>
        public IPAddress From
        {
            get { return _from; }
        }

        /// <summary>
        /// The to IPAddress of the range
        /// </summary>
        public IPAddress To
        {
            get { return _to; }
        }

        #endregion
    }
}
