/*
 * Serializable settings that hold the poller type strings for the layer 3 address, IP route, IP
 * forward and CIDR route polls, with XML conversion through SerializationHelper.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Common;
using ValteMex.Orion.Core.Common.InformationSolutions;
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.Pollers.Topology.Settings
{
	[DataContract(Name = "Layer3TopologyPollerSettings", Namespace = InformationServiceConstants.Namespace)]
	[Serializable]
	public class Layer3TopologyPollerSettings : PollerSettingsBase
	{
		[DataMember]
		public string Layer3PollerType { get; set; }

		[DataMember]
		public string Layer3IpRoutePollerType { get; set; }

		[DataMember]
		public string Layer3IpForwardPollerType { get; set; }

		[DataMember]
		public string Layer3IpCidrPollerType { get; set; }

		/// <summary>
		/// Writes these settings as XML; the static FromXmlString reads them back into this type.
		/// </summary>
		public string ToXmlString()
		{
			return SerializationHelper.ToXmlString(this);
		}

		public static Layer3TopologyPollerSettings FromXmlString(string xml)
		{
			return SerializationHelper.FromXmlString<Layer3TopologyPollerSettings>(xml);
		}

	}
}
