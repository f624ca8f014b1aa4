/*
 * Data contract for a core discovery job: the credentials and targets to scan, plus WMI retry
 * count, retry interval and reverse-DNS correction settings. It serves the credential, target and
 * WMI configuration provider interfaces at once.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Models.Credentials;
using ValteMex.Orion.Core.Models.Discovery;
using ValteMex.Orion.Discovery.Contract.Interfaces;
using ValteMex.Orion.Discovery.Contract.Models;

namespace ValteMex.Orion.Core.DiscoveryPlugin
{
    [Serializable]
    [DataContract(Name = "CoreDiscoveryPluginJobDescription",
        Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public class CoreDiscoveryPluginJobDescription : DiscoveryPluginJobDescriptionBase, ICredentialProvider, ITargetProvider, IWmiConfigurationProvider
    {
        [DataMember]
        public SerializableCredentialList Credentials { get; set; }

        [DataMember]
        public List<DiscoveryTargetBase> Targets { get; set; }

        [DataMember]
        public TimeSpan WmiRetryInterval { get; set; }

        [DataMember]
        public int WmiRetries { get; set; }

        [DataMember]
        public bool WmiAutoCorrectRDNSInconsistency { get; set; }

        /// <summary>
        /// Starts with empty target and credential lists, so a newly built description never holds
        /// null collections.
        /// </summary>
        public CoreDiscoveryPluginJobDescription()
        {
            Targets = new List<DiscoveryTargetBase>();
            Credentials = new SerializableCredentialList();
        }
    }
}
