/*
 * Describes one VMware polling job as a serializable data contract: the node and address to poll,
 * the web service to use, the infrastructure type and polling task, an extensions-only flag,
 * modules to ignore, and a flag paired with a list of managed entities.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.VIM.Common.Models;

namespace ValteMex.VIM.Pollers.VMware.Settings
{
    /// <summary>
    /// Settings for a VMware polling job: the node, its address and web service, and what to poll.
    /// </summary>
    [Serializable]
    [DataContract(Name = "VMwarePollerSettings", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public class VMwarePollerSettings : PollerSettingsBase
    {
        [DataMember]
        public int NodeId { get; set; }

        [DataMember]
        public string Address { get; set; }

        [DataMember]
        public ServiceURI Service { get; set; }

        [DataMember]
        public InfrastructureType InfrastructureType { get; set; }

        [DataMember]
        public PollingTask PollingTask { get; set; }

        [DataMember]
        public bool IsForExtensionsOnly { get; set; }

        [DataMember]
        public List<string> IgnoredModules { get; set; }

        [DataMember]
        public bool UseManagedEntities { get; set; }

        [DataMember]
        public List<string> ManagedEntities { get; set; }
    }
}
