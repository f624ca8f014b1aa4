/*
 * Decides whether two URIs name the same endpoint. Scheme, port, path and query are compared
 * first, ignoring case, and the host is then checked as text. DNS is consulted only when at least
 * one host is not a DNS name.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Globalization;

using ValteMex.Logging;

namespace ValteMex.JobEngine
{
    internal static class UriHelper
    {
        static readonly Log log = new Log();

        public static bool Equals(Uri lhs, Uri rhs)
        {
            int compare = Uri.Compare(lhs, rhs, UriComponents.Scheme | UriComponents.Port | UriComponents.Path | UriComponents.Query, UriFormat.SafeUnescaped,
                                      StringComparison.OrdinalIgnoreCase);
            if (compare != 0)
            {
                return false;
            }

            //if we specified the host as a DNS name, we'll pass it through if our target is a DNS name
            //otherwise we'll nail down the DNS Canonical name will do DNS lookups for both
            if (string.Compare(lhs.DnsSafeHost, rhs.DnsSafeHost, StringComparison.OrdinalIgnoreCase) == 0)
            {
                return true;
            }

            // Two DNS names whose text differs are treated as different hosts, with no lookup.
            // Only a pair where at least one side is an IP address or another host type reaches
            // the lookups.
            if (lhs.HostNameType == UriHostNameType.Dns && rhs.HostNameType == UriHostNameType.Dns)
            {
                return false;
            }

            string hostName;
            try
            {
                IPHostEntry hostEntity = Dns.GetHostEntry(lhs.Host);
                hostName = hostEntity.HostName;
            }
            catch (SocketException e)
            {
                log.Warn(string.Format(CultureInfo.InvariantCulture, "Error resolving host {0}", lhs.Host), e);
                // If resolution fails, the raw host text is compared instead, so an unresolvable
                // host can still match its identical counterpart.
                hostName = lhs.Host;
            }

            string otherHostName;
            try
            {
                IPHostEntry otherHostEntity = Dns.GetHostEntry(rhs.Host);
                otherHostName = otherHostEntity.HostName;
            }
            catch (SocketException e)
            {
                log.Warn(string.Format(CultureInfo.InvariantCulture, "Error resolving host {0}", rhs.Host), e);
                otherHostName = rhs.Host;
            }

            // This is an ordinal, case-sensitive comparison of the names returned for the two
            // hosts.
            return hostName == otherHostName;
        }
    }
}
