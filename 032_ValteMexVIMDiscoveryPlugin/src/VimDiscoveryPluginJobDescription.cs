/*
 * Job settings serialized as a data contract, extending DiscoveryPluginJobDescriptionBase with an
 * enable switch, credential and service URI lists, and a probe timeout.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Models.Discovery;
using ValteMex.Orion.Core.Models.Enums;

namespace ValteMex.VIM.DiscoveryPlugin
{
	[Serializable]
	[DataContract(Name = "VimDiscoveryPluginJobDescription", Namespace = "http://schemas.valtemex.com/2008/Virtualization")]
	public class VimDiscoveryPluginJobDescription : DiscoveryPluginJobDescriptionBase
	{
		[DataMember]
		public bool IsDiscoveryForVimEnabled { get; set; }

        [DataMember]
        public List<VimCredentials> SelectedVmWareCredentials { get; set; }

        [DataMember]
        public List<VimServiceUri> WebServiceURIs { get; set; }

		[DataMember]
		public int ProbeTimeout { get; set; }

        /// <summary>
        /// Only SelectedVmWareCredentials gets an empty list here, and WebServiceURIs starts as
        /// null. DataContractSerializer does not run constructors, so this default applies only to
        /// instances built in code.
        /// </summary>
        public VimDiscoveryPluginJobDescription()
        {
            this.SelectedVmWareCredentials = new List<VimCredentials>();
        }
	} 
}
