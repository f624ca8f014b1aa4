/*
 * Describes an Active Directory discovery target: a host name, a credential, a list of OU entries
 * and a servers-only flag, all set once in the constructor.
 */
using System;

namespace ValteMex.Orion.Discovery.Contract.Models
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using Orion.Core.SharedCredentials;

    public class ActiveDirectoryTarget
    {
        public ActiveDirectoryTarget(string hostName, Credential credential, IEnumerable<ActiveDirectoryOuProperty> ouFQDNs, bool serversOnly)
        {
            // An empty host name also raises ArgumentNullException; the credential is not checked,
            // so it may be null.
            if (String.IsNullOrEmpty(hostName))
                throw new ArgumentNullException("hostName");
            if (ouFQDNs == null)
                throw new ArgumentNullException("ouFQDSNs");

            HostName = hostName;
            // The input is copied into a new list, so later changes to the caller's sequence do
            // not show here; the entry objects themselves are shared.
            OuFQDNs = new List<ActiveDirectoryOuProperty>(ouFQDNs).AsReadOnly();
            Credential = credential;
            ServersOnly = serversOnly;
        }

        public string HostName { get; private set; }

        public ReadOnlyCollection<ActiveDirectoryOuProperty> OuFQDNs { get; private set; }

        public bool ServersOnly { get; private set; }

        public Credential Credential { get; private set; }
    }
}
