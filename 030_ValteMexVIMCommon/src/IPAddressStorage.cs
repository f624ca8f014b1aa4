/*
 * Pairs an address string with its parsed IPAddress and picks one preferred address from a set.
 * ParseIPAddress builds the entries. When parsing fails, as for a host name, the entry keeps the
 * string and has a null typed value. ChooseBestAddress filters the entries by an optional ignore
 * pattern, then ranks them: IPv4 first, then IPv6 that is neither link-local nor site-local, then
 * IPv6 that is not link-local, then any other IPv6, then any other parsed address. Only when
 * nothing parsed does it return the first unparsed string. A pattern that fails to compile is
 * logged and treated as absent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using ValteMex.Logging;
using System.Text.RegularExpressions;

namespace ValteMex.VIM.Common 
{
    public class IPAddressStorage
    {
        private static readonly Log log = new Log();

        public string IPAddressAsString { get; private set; }
        public IPAddress IPAddressTyped { get; private set; }

        /// <summary>
        /// Both null and empty strings throw, so every instance has a non-empty IPAddressAsString;
        /// the typed value may still be null.
        /// </summary>
        public IPAddressStorage(string ipAddress, IPAddress ipAddressTyped)
        {
            if (ipAddress == null)
            {
                throw new ArgumentNullException("ipAddress");
            }
            if (string.IsNullOrEmpty(ipAddress))
            {
                throw new ArgumentException("Argument ipAddress must be non-empty string.");
            }
            this.IPAddressAsString = ipAddress;
            this.IPAddressTyped = ipAddressTyped;
        }

        /// <summary>
        /// IPAddress.TryParse returns false for null, empty or non-address text, and the
        /// constructor then throws for null or empty input; other unparsed text such as "host01"
        /// yields an entry with a null IPAddressTyped.
        /// </summary>
        public static IPAddressStorage ParseIPAddress( string ipAddress )
        {
            IPAddress ipAddressTyped;
            if (IPAddress.TryParse(ipAddress, out ipAddressTyped))
            {
                return new IPAddressStorage(ipAddress, ipAddressTyped);
            }
            else
            {
                return new IPAddressStorage(ipAddress, null);
            }
        }

        /// <summary>
        /// Same as the two-argument overload with no ignore pattern, so no address is filtered out.
        /// </summary>
        public static IPAddressStorage ChooseBestAddress (IEnumerable<IPAddressStorage> addresses)
        {
            return ChooseBestAddress(addresses, null);
        }

        public static IPAddressStorage ChooseBestAddress (IEnumerable<IPAddressStorage> addresses, string ignoredIpRegexString)
        { 
            // Throws for a null or empty sequence, which guarantees that every First call further
            // down has an element to return.
            if (addresses == null || !addresses.Any())
            {
                throw new ArgumentException("There must be at least one address inside input parameter.");
            }

            Regex ignoredIpRegex = null;
            // A null or empty pattern means no filtering; a pattern that fails to compile is
            // logged and also leaves ignoredIpRegex null.
            if (!string.IsNullOrEmpty(ignoredIpRegexString))
            {
                try
                {
                    ignoredIpRegex = new Regex(ignoredIpRegexString);
                }
                catch (Exception ex)
                {
                    log.Error(string.Format("Invalid IgnoredIpAddrRegex in config: {0}", ignoredIpRegexString), ex);
                }
            }

            IEnumerable<IPAddressStorage> goodAddresses;
            if (ignoredIpRegex == null)
            {
                goodAddresses = addresses;
            }
            else 
            {
                goodAddresses = addresses.Where(item => !ignoredIpRegex.IsMatch(item.IPAddressAsString));
                if (!goodAddresses.Any())
                {
                    goodAddresses = addresses;
                }
            }

            // Unparsed entries can only be ranked by position, so they are set aside here and used
            // only when no entry parsed.
            IEnumerable<IPAddressStorage> parsedAddresses = goodAddresses.Where(item => item.IPAddressTyped != null);

            if (parsedAddresses.Any())
            {
                IPAddressStorage bestAddress = parsedAddresses.FirstOrDefault(item => item.IPAddressTyped.AddressFamily == AddressFamily.InterNetwork);
                if (bestAddress != null)
                {
                    return bestAddress;
                }
                else
                {
                    var ipV6Addresses = parsedAddresses.Where(item=>item.IPAddressTyped.AddressFamily == AddressFamily.InterNetworkV6);
                    if (ipV6Addresses.Any())
                    {
                        // Example: for "fe80::1" and "fec0::2" this query finds nothing, the next
                        // one skips the link-local address and returns the site-local "fec0::2",
                        // and for "fe80::1" alone the final First returns it.
                        IPAddressStorage firstNonLocalAddress = ipV6Addresses.FirstOrDefault(item => !item.IPAddressTyped.IsIPv6LinkLocal && !item.IPAddressTyped.IsIPv6SiteLocal);
                        if (firstNonLocalAddress != null)
                        {
                            return firstNonLocalAddress;
                        }
                        
                        firstNonLocalAddress = ipV6Addresses.FirstOrDefault(item => !item.IPAddressTyped.IsIPv6LinkLocal);
                        if (firstNonLocalAddress != null)
                        {
                            return firstNonLocalAddress;
                        }
                        return ipV6Addresses.First(); // ip addresses with link local IpAddress.TypeAddressFamily.InterNetworkV6
                    }
                    return parsedAddresses.First(); // not IpV4 and not IpV6 addresses
                }
            }
            else
            {
                // Reached only when entries remain after filtering but none of them parsed; for
                // example {"host01"} returns "host01".
                return goodAddresses.First(); // addresses without parsed IPAddressTyped - cannot be filtered anymore
            }
        }
    }
}
