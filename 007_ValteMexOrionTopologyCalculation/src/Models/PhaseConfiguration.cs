/*
 * One calculation phase read from XML: its name attribute and the values of the add elements under
 * LinkProviders, LinkMappers and Filters.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ValteMex.Orion.Topology.Calculation.Models
{
	public class PhaseConfiguration
	{
		/// <summary>
		/// The lists start empty, so a phase without one of these sections gets an empty list
		/// instead of null.
		/// </summary>
		public PhaseConfiguration()
		{
			LinkProviders = new List<string>();
			LinkMappers = new List<string>();
			Filters = new List<string>();
		}

		[XmlAttribute("name")]
		public string Name { get; set; }

		[XmlArray("LinkProviders"), XmlArrayItem("add")]
		public List<string> LinkProviders { get; set; }

		[XmlArray("LinkMappers"), XmlArrayItem("add")]
		public List<string> LinkMappers { get; set; }

		[XmlArray("Filters"), XmlArrayItem("add")]
		public List<string> Filters { get; set; }
	}
}
