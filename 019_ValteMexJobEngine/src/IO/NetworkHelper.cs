/*
 * Finds a local TCP port unused by any active connection or listener within a range, returning -1
 * when none is free or the lookup throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using ValteMex.Logging;

namespace ValteMex.JobEngine.IO
{
    internal static class NetworkHelper
    {
        private static readonly Log Log = new Log();

        public static int GetAvailablePort(ushort min, ushort max)
        {
            try
            {
                IPGlobalProperties ipGlobalProperties = IPGlobalProperties.GetIPGlobalProperties();
                IEnumerable<IPEndPoint> endPoints = ipGlobalProperties.GetActiveTcpConnections().Select(c => c.LocalEndPoint).Concat(ipGlobalProperties.GetActiveTcpListeners());
                HashSet<int> takenPorts = new HashSet<int>(endPoints.Select(e => e.Port));
                // max is exclusive: for min 8000 and max 8003, only ports 8000, 8001 and 8002 are
                // tried.
                for (ushort port = min; port < max; port++)
                {
                    if (!takenPorts.Contains(port))
                        return port;
                }
            }
            catch (Exception ex)
            {
                Log.Error("Unable to find free port.", ex);
            }
            // Reached both after an exception and when every port in the range is taken, so
            // callers can't tell these cases apart.
            return -1;
        }
    }
}
