/*
 * Carries the profile's preferred polling method inside the Hyper-V discovery job, as a
 * data-contract-serializable job description that GetJobDescription fills.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Models.Discovery;
using ValteMex.Orion.Core.Models.Enums;

namespace ValteMex.VIM.DiscoveryPlugin
{
    [Serializable]
    [DataContract(Name = "HyperVDiscoveryPluginJobDescription", Namespace = "http://schemas.valtemex.com/2008/Virtualization")]
    public class HyperVDiscoveryPluginJobDescription : DiscoveryPluginJobDescriptionBase
    {
        [DataMember]
        public PreferredPollingMethod PreferredPollingMethod { get; set; }
    }
}
