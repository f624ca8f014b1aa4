using System.Collections.Generic;
using System.Xml.Serialization;

namespace ValteMex.Orion.Topology.Calculation.Models
{
	/// <summary>
	/// What one calculation loads, which feature providers and duplicate detectors it uses, its
	/// phases in order and the processors that take its result. Read from Calculation.config.
	/// </summary>
	[XmlRoot("CalculationConfiguration")]
	public class CalculationConfiguration
	{
		public CalculationConfiguration()
		{
			DataLoaders = new List<string>();
			FeatureProviders = new List<string>();
			Deduplicators = new List<string>();
			PhaseConfigurations = new List<PhaseConfiguration>();
			ResultProcessors = new List<string>();
			DataProviderConfig = new List<ProviderConfig>();
		}

		[XmlArray("DataLoaders"), XmlArrayItem("add")]
		public List<string> DataLoaders { get; set; }

		[XmlArray("FeatureProviders"), XmlArrayItem("add")]
		public List<string> FeatureProviders { get; set; }

		[XmlArray("Deduplicators"), XmlArrayItem("add")]
		public List<string> Deduplicators { get; set; }

		[XmlArray("Phases"), XmlArrayItem("Phase")]
		public List<PhaseConfiguration> PhaseConfigurations { get; set; }

		[XmlArray("ResultProcessors"), XmlArrayItem("add")]
		public List<string> ResultProcessors { get; set; }

		[XmlArray("DataProviderConfig"), XmlArrayItem("add")]
		public List<ProviderConfig> DataProviderConfig { get; set; }
	}
}
