/*
 * Holds the settings for one WMI call: target machine, namespace, credentials, query, enumeration
 * options, retry values and authentication choices. The default namespace and query timeout are
 * read from application settings each time an instance is created, falling back to root\CIMV2 and
 * five minutes. ToString gives a one-line summary of the request that shows the domain and user
 * name but not the password.
 */
using System;
using System.Configuration;
using System.Management;
using System.Net;
using System.Text;
using ValteMex.Orion.Core.Common.Enums;

namespace ValteMex.Net.WMI
{
    public class WmiRequest
    {
        public const string LocalHostAddress = "127.0.0.1";

        /// <summary>
        /// This is an instance field, so each new request reads the setting again.
        /// </summary>
        public readonly string DefaultRootNamespace = ConfigurationManager.AppSettings["WmiDefaultRootNamespace"] ??
                                                           @"root\CIMV2";

        /// <summary>
        /// A malformed WmiQueryTimeout setting makes TimeSpan.Parse throw, so no request can be
        /// constructed.
        /// </summary>
        internal readonly TimeSpan defaultTimeout =
            TimeSpan.Parse(ConfigurationManager.AppSettings["WmiQueryTimeout"] ?? @"00:05:00");

        public string TargetComputer { get; set; }
        public string RootNamespace { get; set; }
        public NetworkCredential Credential { get; set; }
        public ObjectQuery ObjectQuery { get; set; }
        public EnumerationOptions EnumerationOptions { get; set; }
        public bool AutoCorrectRDNSInconsistency { get; set; }
        public int Retries { get; set; }
        public int RetryInterval { get; set; }
        public WMIAuthenticationMode WmiAuthenticationMode { get; set; }
        public AuthenticationLevel AuthenticationLevel { get; set; }

        public WmiRequest()
        {
            TargetComputer = string.Empty;
            RootNamespace = DefaultRootNamespace;

            Credential = null;
            ObjectQuery = null;
            // With Rewindable false the results can be enumerated only once. The timeout comes
            // from the configured or default value.
            EnumerationOptions = new EnumerationOptions
            {
                ReturnImmediately = true,
                Rewindable = false,
                EnsureLocatable = true,
                Timeout = defaultTimeout
            };
            AutoCorrectRDNSInconsistency = false;
            Retries = 0;
            RetryInterval = 0;
            AuthenticationLevel = AuthenticationLevel.Default;
            WmiAuthenticationMode = WMIAuthenticationMode.Default;
        }

        public override string ToString()
        {
            var sb = new StringBuilder();

            sb.AppendFormat(@"{0}\{1} ", TargetComputer, RootNamespace);

            if (Credential != null)
            {
                sb.Append(@"[");
                if (!string.IsNullOrEmpty(Credential.Domain))
                {
                    sb.AppendFormat(@"{0}\", Credential.Domain);
                }

                sb.AppendFormat(@"{0}]", Credential.UserName);
            }

            if (ObjectQuery != null)
            {
                sb.AppendFormat(@", Query: [{0}]", ObjectQuery.QueryString);
            }

            if (EnumerationOptions != null)
            {
                sb.AppendFormat(@", Options: {0}", GetEnumerateOptions());
            }

            sb.AppendFormat(@", Retries: {0}, RetryInterval: {1}", Retries, RetryInterval);

            return sb.ToString();
        }

        /// <summary>
        /// Adds one letter per enabled flag, in the fixed order R L D P I W A; the constructor's
        /// defaults give "[LI]".
        /// </summary>
        private string GetEnumerateOptions()
        {
            if (EnumerationOptions == null)
            {
                return @"[]";
            }

            var sb = new StringBuilder(@"[");
            if (EnumerationOptions.DirectRead)
            {
                sb.Append(@"R");
            }

            if (EnumerationOptions.EnsureLocatable)
            {
                sb.Append(@"L");
            }

            if (EnumerationOptions.EnumerateDeep)
            {
                sb.Append(@"D");
            }

            if (EnumerationOptions.PrototypeOnly)
            {
                sb.Append(@"P");
            }

            if (EnumerationOptions.ReturnImmediately)
            {
                sb.Append(@"I");
            }

            if (EnumerationOptions.Rewindable)
            {
                sb.Append(@"W");
            }

            if (EnumerationOptions.UseAmendedQualifiers)
            {
                sb.Append(@"A");
            }

            sb.Append(@"]");

            return sb.ToString();
        }

    }
}
