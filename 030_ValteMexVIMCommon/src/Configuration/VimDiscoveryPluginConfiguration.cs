using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Models.Discovery;

namespace ValteMex.VIM.Common.Configuration
{
    /// <summary>
    /// The VMware part of a discovery profile: whether VMware hosts are looked for and with which credentials.
    /// </summary>
    [Serializable]
    [DataContract(Name = "VimDiscoveryPluginConfiguration", Namespace = Strings.VirtualizationServiceNamespace)]
    public class VimDiscoveryPluginConfiguration : DiscoveryPluginConfigurationBase
    {
        [DataMember]
        public bool IsDiscoveryForVimEnabled { get; set; }

        [DataMember]
        public List<long> SelectedVmWareCredentials { get; set; }
    }
}
