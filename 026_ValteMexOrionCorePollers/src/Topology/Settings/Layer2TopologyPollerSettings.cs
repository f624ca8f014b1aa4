/*
 * Serializable settings that hold one poller type string for each part of layer 2 topology
 * polling: VLANs, forwarding items, ports, CDP, LLDP and spanning tree. The settings convert to
 * and from XML through SerializationHelper.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Common;
using ValteMex.Orion.Core.Common.InformationSolutions;
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.Pollers.Topology.Settings
{
	/// <summary>
	/// SNMP poller settings to Layer 2 topology polling
	/// </summary>
	[DataContract(Name = "Layer2TopologyPollerSettings", Namespace = InformationServiceConstants.Namespace)]
	[Serializable]
	public class Layer2TopologyPollerSettings : PollerSettingsBase
	{
		[DataMember]
		public string VlanPollerType { get; set; }

		[DataMember]
		public string ItemsPollerType { get; set; }

		[DataMember]
		public string PortsPollerType { get; set; }

		[DataMember]
		public string CdpPollerType { get; set; }

		[DataMember]
		public string LldpPollerType { get; set; }

		[DataMember]
		public string StpPollerType { get; set; }

		/// <summary>
		/// Delegates to SerializationHelper; FromXmlString below is the matching reader for the
		/// same settings type.
		/// </summary>
		public string ToXmlString()
		{
			return SerializationHelper.ToXmlString(this);
		}

		public static Layer2TopologyPollerSettings FromXmlString(string xml)
		{
			return  SerializationHelper.FromXmlString<Layer2TopologyPollerSettings>(xml);
		}
	}
}
