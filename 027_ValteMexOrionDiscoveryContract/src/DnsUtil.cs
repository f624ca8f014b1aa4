namespace ValteMex.Orion.Discovery.Contract
{
    using System;
    using System.Linq;

    /// <summary>
    /// Splits an FQDN at its first dot. A name without a dot is not handled the same way by both
    /// methods.
    /// </summary>
    internal static class DnsUtil
    {
        /// <summary>
        /// Derives the short hostname from an FQDN (which uses the format hostname.domain).
        /// </summary>
        /// <param name="fqdn">hostname + domain (e.g. "server01.example.com")</param>
        /// <returns>host name (e.g. "server01")</returns>
        internal static string GetHostName(string fqdn)
        {
            if (fqdn == null)
            {
                throw new ArgumentNullException("fqdn");
            }

            // When there is no dot, IndexOf returns -1 and Substring throws
            // ArgumentOutOfRangeException.
            return fqdn.Substring(0, fqdn.IndexOf('.'));
        }

        /// <summary>
        /// Derives the domain component of an FQDN (which uses the format hostname.domain).
        /// </summary>
        /// <param name="fqdn">hostname + domain (e.g. "server01.example.com")</param>
        /// <returns>domain name (e.g. "example.com")</returns>
        internal static string GetDomainName(string fqdn)
        {
            if (fqdn == null)
            {
                throw new ArgumentNullException("fqdn");
            }

            // When there is no dot, IndexOf + 1 is 0, so the whole string comes back as the
            // domain. For "a.b.c" the result is "b.c".
            return fqdn.Substring(fqdn.IndexOf('.') + 1);
        }
    }
}
