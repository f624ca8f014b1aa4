/*
 * Adds TLS 1.0, 1.1 and 1.2 to the process-wide ServicePointManager protocol set. The OR keeps any
 * protocols already enabled instead of replacing them.
 */
using System.Net;

namespace ValteMex.VIM.Common.Helpers
{
    public static class SecurityProtocolsHelper
    {
        public static void ConfigureSecurityProtocols()
        {
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls |
                                                    SecurityProtocolType.Tls11 |
                                                    SecurityProtocolType.Tls12;
        }
    }
}
