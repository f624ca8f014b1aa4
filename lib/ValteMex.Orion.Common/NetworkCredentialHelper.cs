using System.Net;

namespace ValteMex.Orion.Common
{
    public static class NetworkCredentialHelper
    {
        /// <summary>
        /// A user name given as "DOMAIN\user" is split into the credential's domain and user name.
        /// </summary>
        public static NetworkCredential GetNetworkCredential(string username, string password)
        {
            int separator = username.IndexOf('\\');
            if (separator < 0)
                return new NetworkCredential(username, password);

            return new NetworkCredential(username.Substring(separator + 1), password, username.Substring(0, separator));
        }
    }
}
