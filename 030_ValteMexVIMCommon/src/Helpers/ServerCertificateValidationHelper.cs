using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace ValteMex.VIM.Common.Helpers
{
    /// <summary>
    /// Holds process-wide state. Registered URIs are never removed.
    /// </summary>
    public static class ServerCertificateValidationHelper
    {
        private static readonly object _lock = new object();
        private static readonly HashSet<Uri> _trustedUris = new HashSet<Uri>();
        private static RemoteCertificateValidationCallback _previousValidationCallback = null;

        /// <summary>
        /// Callback method required by <see cref="ServicePointManager"/>'s ServerCertificateValidationCallback delegate property
        /// </summary>
        /// <returns>True for requests to registered URIs; otherwise the result of the previous callback or, without one, whether there are no SSL policy errors.</returns>
        public static bool ValidateServerCertificate(object sender, X509Certificate certificate,
            X509Chain chain,
            SslPolicyErrors sslPolicyErrors)
        {
            HttpWebRequest request = sender as HttpWebRequest; 
            RemoteCertificateValidationCallback callback;
            lock (_lock)
            {
                // A URI matches only by exact Uri equality with request.Address, so another path
                // or query on the same host does not count. Senders that are not HttpWebRequest
                // skip the list.
                if (request != null && _trustedUris.Contains(request.Address))
                    return true;
                
                // The callback is copied under the lock and invoked outside it, so a slow previous
                // callback never holds the lock.
                callback = _previousValidationCallback;
            }

            if (callback != null)
                return callback(sender, certificate, chain, sslPolicyErrors);
            else
                return (sslPolicyErrors == SslPolicyErrors.None);
        }

        /// <summary>
        /// In the scope of the current AppDomain, substitutes the global <see cref="ServicePointManager.ServerCertificateValidationCallback"/> with <see cref="ValidateServerCertificate"/> method,
        /// if not already present. <paramref name="uri"/> is also registered in an internal whitelist. Calls to <see cref="ValidateServerCertificate"/> for URIs that are on the whitelist return true.
        /// </summary>
        /// <param name="uri">The uri to establish a HTTP connection to</param>
        public static void HandleCertificateErrorsForUri(Uri uri)
        {
            if (uri == null)
                throw new ArgumentNullException(nameof(uri));
            lock (_lock)
            {
                // Without this check a second call would store this method as its own previous
                // callback, and validation would recurse without end.
                if (ServicePointManager.ServerCertificateValidationCallback != ValidateServerCertificate)
                {
                    _previousValidationCallback = ServicePointManager.ServerCertificateValidationCallback;
                    ServicePointManager.ServerCertificateValidationCallback = ValidateServerCertificate;
                }

                // HashSet ignores a URI that is already registered.
                _trustedUris.Add(uri);
            }
        }
    }
}
