/*
 * Hyper-V poller settings that extend the base poller settings with a node id and a polling task
 * type id, both serialized as data members.
 */
using ValteMex.Orion.Pollers.Framework;
using System;
using System.Runtime.Serialization;

namespace ValteMex.VIM.Pollers.HyperV.Settings
{
    [Serializable]
	[DataContract(Name="HyperVPollerSettings", Namespace= "http://schemas.valtemex.com/2008/Orion")]
    public class HyperVPollerSettings : PollerSettingsBase
    {
		[DataMember]
        public int NodeId { get; set; }
        /// <summary>
        /// HyperVPollerResult carries a property of the same name.
        /// </summary>
        [DataMember]
        public int PollingTaskTypeId { get; set; }
    }
}
