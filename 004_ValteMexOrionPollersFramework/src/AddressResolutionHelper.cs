/*
 * Resolves host names to IP addresses and IP addresses to host names, each in a blocking and a
 * task-based form that follow the same steps. Forward lookup keeps the caller's current IP when
 * the host name is empty, the query throws or the answer has no records. Otherwise it picks one
 * address from the answer, favouring the family given by the preference (4 or 6). Reverse lookup
 * sends IPv6 addresses to DnsHelper's reverse lookup and all other addresses to its IPv4
 * host-entry lookup with optional NetBIOS, and keeps the current host name if the lookup throws.
 * The only shared state is the static logger.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;

using ValteMex.Logging;
using ValteMex.Common.Net;
using ValteMex.Orion.Common;

namespace ValteMex.Orion.Pollers.Framework
{
    public static class AddressResolutionHelper
    {
        private static readonly Log log = new Log();

        
        /// <summary>
        /// Returns currentIP wherever resolution cannot give a usable answer, so a caller can
        /// assign the result back without checking it.
        /// </summary>
        public static IPAddress LookupAddress(string hostname, IPAddress currentIP, int preferedAddressType)
        {
            if (string.IsNullOrEmpty(hostname))
            {
                log.ErrorFormat("Skiping forward DNS lookup for IP {0}, because HostName is empty ", currentIP);
                return currentIP;
            }

            IPHostEntry hostEntry;
            try
            {
                // Every exception from the query is caught, so a DNS failure never reaches the
                // caller and only costs an error log entry.
                hostEntry = Dns.GetHostEntry(hostname);
            }
            catch (Exception exception)
            {
                log.Error(string.Format("Forward DNS query for '{0}' failed", hostname), exception);
                return currentIP;
            }
            if (hostEntry.AddressList.Length == 0)
            {
                if (log.IsDebugEnabled)
                {
                    log.DebugFormat("Forward DNS query for '{0}' returned 0 records, keeping currently assigned IP {1}", 
                        hostname, 
                        currentIP.ToString());
                }
                return currentIP;
            }
            // Each address in the answer is logged only when debug logging is on, so the loop and
            // formatting cost nothing otherwise.
            if (log.IsDebugEnabled)
            {
                log.DebugFormat("Preferred IP for {0} is IPv{1}", hostname, preferedAddressType); 
                foreach (var foreachIP in hostEntry.AddressList)
                {
                    log.DebugFormat(@"DNS response for {0}: IPAddress: {1}, Family:{2}, LinkLocal:{3}, Multicast:{4}, SiteLocal{5}",
                        hostname,
                        foreachIP.ToString(), foreachIP.AddressFamily, foreachIP.IsIPv6LinkLocal, foreachIP.IsIPv6Multicast, foreachIP.IsIPv6SiteLocal);
                }
            }
            if (hostEntry.AddressList.Contains(currentIP))
            {
                if ((currentIP.AddressFamily ==  System.Net.Sockets.AddressFamily.InterNetwork && preferedAddressType == 4) ||
                    (currentIP.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6 && preferedAddressType == 6))
                    return currentIP;
            }
            // A single record is returned whatever its family and whatever the preference, so an
            // IPv6-only answer wins even when 4 is preferred.
            if (hostEntry.AddressList.Length == 1)
            {
                return hostEntry.AddressList[0];
            }

            IPAddress firstv6 = null;
            IPAddress firstv4 = null;
            // With preference 4 the loop stops at the first IPv4 address, and with preference 6 it
            // stops at the first IPv6 address that is not link-local. For any other preference
            // value nothing breaks, so each variable ends up holding the last matching address.
            foreach (var address in hostEntry.AddressList)
            {
                if (address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                {
                    firstv4 = address;
                    if (preferedAddressType == 4)
                        break;
                    continue;
                }
                if (address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6)
                {
                    // Link-local IPv6 addresses are never stored in firstv6; they can only be
                    // chosen by the IPv6 fallback or the final fallback.
                    if (address.IsIPv6LinkLocal)
                        continue;
                    firstv6 = address;
                    if (preferedAddressType == 6)
                        break;
                }
            }
            if (preferedAddressType == 6)
            {
                if (firstv6 != null)
                {
                    return firstv6;
                }
                var fallbackv6 =
                    hostEntry.AddressList.FirstOrDefault(n => n.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6);
                if (fallbackv6 != null)
                {
                    return fallbackv6;
                }
            }
            else
            {
                if (firstv4 != null)
                {
                    return firstv4;
                }
                if (firstv6 != null)
                {
                    return firstv6;
                }
            }


            // The last resort is the first record. For example, preference 6 with an answer of
            // only two IPv4 addresses returns the first IPv4 address.
            return hostEntry.AddressList[0];
        }

        /// <summary>
        /// Same selection rules as LookupAddress; only the DNS query is awaited.
        /// </summary>
        public static async Task<IPAddress> LookupAddressAsync(string hostname, IPAddress currentIP, int preferedAddressType)
        {
            if (string.IsNullOrEmpty(hostname))
            {
                log.ErrorFormat("Skiping forward DNS lookup for IP {0}, because HostName is empty ", currentIP);
                return currentIP;
            }

            IPHostEntry hostEntry;
            try
            {
                // ConfigureAwait(false) lets the rest of the method run without returning to the
                // caller's synchronization context.
                hostEntry = await Dns.GetHostEntryAsync(hostname).ConfigureAwait(false);
            }
            catch (Exception exception)
            {
                log.Error(string.Format("Forward DNS query for '{0}' failed", hostname), exception);
                return currentIP;
            }
            if (hostEntry.AddressList.Length == 0)
            {
                if (log.IsDebugEnabled)
                    log.DebugFormat("Forward DNS query for '{0}' returned 0 records, keeping currently assigned IP {1}",
                        hostname,
                        currentIP.ToString());
                return currentIP;
            }
            if (log.IsDebugEnabled)
            {
                log.DebugFormat("Preferred IP for {0} is IPv{1}", hostname, preferedAddressType);
                foreach (var foreachIP in hostEntry.AddressList)
                {
                    log.DebugFormat(@"DNS response for {0}: IPAddress: {1}, Family:{2}, LinkLocal:{3}, Multicast:{4}, SiteLocal{5}",
                        hostname,
                        foreachIP.ToString(), foreachIP.AddressFamily, foreachIP.IsIPv6LinkLocal, foreachIP.IsIPv6Multicast, foreachIP.IsIPv6SiteLocal);
                }
            }
            if (hostEntry.AddressList.Contains(currentIP))
            {
                if ((currentIP.AddressFamily ==  System.Net.Sockets.AddressFamily.InterNetwork && preferedAddressType == 4) ||
                    (currentIP.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6 && preferedAddressType == 6))
                    return currentIP;
            }
            if (hostEntry.AddressList.Length == 1)
            {
                return hostEntry.AddressList[0];
            }

            IPAddress firstv6 = null;
            IPAddress firstv4 = null;
            foreach (var address in hostEntry.AddressList)
            {
                if (address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                {
                    firstv4 = address;
                    if (preferedAddressType == 4)
                        break;
                    continue;
                }
                if (address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6)
                {
                    if (address.IsIPv6LinkLocal)
                        continue;
                    firstv6 = address;
                    if (preferedAddressType == 6)
                        break;
                }
            }
            if (preferedAddressType == 6)
            {
                if (firstv6 != null)
                {
                    return firstv6;
                }
                var fallbackv6 =
                    hostEntry.AddressList.FirstOrDefault(n => n.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6);
                if (fallbackv6 != null)
                {
                    return fallbackv6;
                }
            }
            else
            {
                if (firstv4 != null)
                {
                    return firstv4;
                }
                if (firstv6 != null)
                {
                    return firstv6;
                }
            }

            return hostEntry.AddressList[0];
        }

        /// <summary>
        /// Failures are logged only at debug level and give back currentHostName; whatever the
        /// lookup returns on success is passed through unchanged.
        /// </summary>
        public static async Task<string> LookupNameAsync(IPAddress ipAddress, string currentHostName, bool useNetBios)
        {
            string resolvedHostName;
            if (ipAddress.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6)
            {
                try
                {
                    resolvedHostName = await DnsHelper.ReverseLookupAsync(ipAddress).ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    log.Debug(string.Format("Reverse DNS lookup for IP {0} failed, keeping current hostname '{1}'", ipAddress, currentHostName), ex);
                    return currentHostName;
                }
            }
            else
            {
                try
                {
                    // FromAsync turns the Begin/End pair into a task. The Begin call runs inside
                    // the try, so an exception it throws at once is handled like one from End.
                    resolvedHostName = (await Task.Factory.FromAsync(
                        DnsHelper.BeginGetIPv4HostEntry(ipAddress, null, null, useNetBios),
                        DnsHelper.EndGetIPv4HostEntry).ConfigureAwait(false)).HostName;
                }
                catch (Exception ex)
                {
                    log.Debug(string.Format("Reverse DNS lookup for IP {0} failed, keeping current hostname '{1}'", ipAddress, currentHostName), ex);
                    return currentHostName;
                }
            }

            if (log.IsDebugEnabled)
            {
                log.DebugFormat("Reverse DNS lookup result for {0} is {1}", ipAddress, resolvedHostName);
            }

            return resolvedHostName;
        }
        /// <summary>
        /// Blocking twin of LookupNameAsync, with the same family split and the same fallback to
        /// currentHostName.
        /// </summary>
        public static string LookupName(IPAddress ipAddress, string currentHostName, bool useNetBios)
        {
            string resolvedHostName;
            if (ipAddress.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6)
            {
                try
                {
                    resolvedHostName = DnsHelper.ReverseLookup(ipAddress);
                }
                catch (Exception ex)
                {
                    log.Debug(string.Format("Reverse DNS lookup for IP {0} failed, keeping current hostname '{1}'", ipAddress, currentHostName), ex);
                    return currentHostName;
                }
            }
            else
            {
                try
                {
                    resolvedHostName = DnsHelper.GetIPv4HostEntry(ipAddress, useNetBios).HostName;
                }
                catch (Exception ex)
                {
                    log.Debug(string.Format("Reverse DNS lookup for IP {0} failed, keeping current hostname '{1}'", ipAddress, currentHostName), ex);
                    return currentHostName;
                }
            }

            if (log.IsDebugEnabled)
            {
                log.DebugFormat("Reverse DNS lookup result for {0} is {1}", ipAddress, resolvedHostName);
            }
            
            return resolvedHostName;
        }
    }
}
