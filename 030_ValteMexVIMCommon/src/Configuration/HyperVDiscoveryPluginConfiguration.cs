using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Models.Discovery;

namespace ValteMex.VIM.Common.Configuration
{
    /// <summary>
    /// The Hyper-V part of a discovery profile; Hyper-V hosts are found with the profile's WMI credentials.
    /// </summary>
    [Serializable]
    [DataContract(Name = "HyperVDiscoveryPluginConfiguration", Namespace = Strings.VirtualizationServiceNamespace)]
    public class HyperVDiscoveryPluginConfiguration : DiscoveryPluginConfigurationBase
    {
    }
}
