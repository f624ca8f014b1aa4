/*
 * Carries the credentials an AWS client is built with, required and fixed at construction, plus an
 * optional proxy that can be set afterwards.
 */
using System;
using ValteMex.CloudMonitoring.Contract.Credentials;
using ValteMex.CloudMonitoring.Shared.Configuration.Net;

namespace ValteMex.CloudMonitoring.Aws
{
    public class AwsClientSettings
    {
        public AwsClientSettings(AwsCredentials credentials)
        {
            if (credentials == null)
            {
                throw new ArgumentNullException(nameof(credentials));
            }
            Credentials = credentials;
        }

        public AwsCredentials Credentials { get; }

        /// <summary>
        /// Left null unless set.
        /// </summary>
        public ProxyConfiguration Proxy { get; set; }
    }
}
