/*
 * One key/value pair, taken from an add element's key and value attributes.
 */
using System.Xml.Serialization;

namespace ValteMex.Orion.Topology.Calculation.Models
{
	public class ProviderConfig
	{
		[XmlAttribute("key")]
		public string Key { get; set; }

		[XmlAttribute("value")]
		public string Value { get; set; }
	}
}
