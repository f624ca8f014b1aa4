/*
 * Copies proxy host, port, local-bypass flag and credentials from a ProxyConfiguration onto any
 * AWS SDK client config, and returns that same object so the call can be chained.
 */
using Amazon.Runtime;

using ValteMex.CloudMonitoring.Shared.Configuration.Net;

namespace ValteMex.CloudMonitoring.Aws
{
    public static class ClientConfigExtensions
    {
        public static TClientConfig SetProxy<TClientConfig>(this TClientConfig clientConfig, ProxyConfiguration proxyConfiguration)
            where TClientConfig : ClientConfig
        {
            // A null configuration leaves the client config untouched, so callers can pass one
            // unconditionally.
            if (proxyConfiguration == null)
            {
                return clientConfig;
            }

            clientConfig.ProxyHost = proxyConfiguration.Host;
            clientConfig.ProxyPort = proxyConfiguration.Port;
            clientConfig.ProxyBypassOnLocal = proxyConfiguration.BypassOnLocal;
            clientConfig.ProxyCredentials = proxyConfiguration.ObtainCredentials();

            return clientConfig;
        }
    }
}
