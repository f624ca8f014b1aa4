/*
 * Turns host names into router endpoint URIs and funnels every public MakeProxy overload into one
 * abstract MakeProxy. Derived classes receive either a URI together with its Host and no endpoint,
 * or a null URI with a host name and an optional endpoint address. Static helpers build the remote
 * TCP form and the local named-pipe form of the router URI.
 */
using System;
using System.Globalization;
using JetBrains.Annotations;

namespace ValteMex.JobEngine.Routing
{
	/// <summary>
	/// Provides simplification of making router proxies by transforming names to URIs and providing abstract MakeProxy that accepts URI and hostname.
	/// </summary>
	public abstract class RouterProxyManagerBase : IRouterProxyManager
    {
        // ReSharper disable once InconsistentNaming
		protected internal static readonly Uri LocalRouterUri = ToLocalUri("localhost");

        /// <summary>
        /// Exactly one of targetRouterUri and targetHost identifies the target in the public
        /// overloads: a URI with its Host, or a null URI with a host name.
        /// </summary>
        protected abstract IJobExecutionRouterProxy MakeProxy(Uri targetRouterUri, [CanBeNull] string targetHost, [CanBeNull] string endpointAddress);

        public virtual void Start() { }
        public virtual void Stop() { }

        public IJobExecutionRouterProxy MakeProxy(string targetRouterHostname)
        {
            return MakeProxy(targetRouterHostname, null);
        }

        public IJobExecutionRouterProxy MakeProxy(string targetRouterHostname, string endpointAddress)
        {
            return MakeProxy(null, targetRouterHostname, endpointAddress);
        }

        public IJobExecutionRouterProxy MakeProxy(Uri targetRouterUri)
        {
            // Checked here because Host is read on the next line.
            if (targetRouterUri == null) throw new ArgumentNullException(nameof(targetRouterUri));

            return MakeProxy(targetRouterUri, targetRouterUri.Host, null);
        }

        protected internal static Uri ToRemoteUri(string targetHost)
        {
            return new Uri(string.Format(CultureInfo.InvariantCulture, "net.tcp://{0}:17777/valtemex/jobengine/router", targetHost));
        }

        protected internal static string ToRemoteAddress(string targetHost)
        {
            // Same URI returned as its absolute string form.
            return ToRemoteUri(targetHost).AbsoluteUri;
        }

        protected internal static Uri ToLocalUri(string targetHost)
        {
            // The local form uses a named pipe with no port; LocalRouterUri is this URI for
            // "localhost".
            return new Uri(string.Format(CultureInfo.InvariantCulture, "net.pipe://{0}/valtemex/jobengine/router", targetHost));
        }
    }
}
