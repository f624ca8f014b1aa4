/*
 * Decides whether a host name refers to this machine. It compares each address the name resolves
 * to against the loopback range and against the addresses DNS returns for an empty name. A null or
 * empty name raises an argument exception.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace ValteMex.JobEngine
{
    internal static class HostHelper
    {
        #region Methods

        public static bool IsLocal(string hostName)
        {
            if (hostName == null) throw new ArgumentNullException("hostName");
            if (hostName.Length == 0) throw new ArgumentException("host name is empty", "hostName");

            IPAddress[] hostAddresses;
            try
            {
                hostAddresses = Dns.GetHostAddresses(hostName);
            }
            catch (SocketException)
            {
                // A name DNS cannot resolve counts as not local rather than raising an error.
                return false;
            }
            IPAddress[] loopbackAddresses = Dns.GetHostAddresses(string.Empty);

            foreach (IPAddress hostAddress in hostAddresses)
            {
                if (IPAddress.IsLoopback(hostAddress))
                {
                    return true;
                }

                foreach (IPAddress loopbackAddress in loopbackAddresses)
                {
                    if (hostAddress.Equals(loopbackAddress))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        #endregion
    }
}
