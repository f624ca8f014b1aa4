namespace ValteMex.Orion.Topology.Calculation.Models
{
	public class TopologyLoggingConfiguration
	{
		/// <summary>
		/// XML whose root holds the AddedNode, AddingFeatures, GeneratingLinks and LinksFiltering
		/// filter sections.
		/// </summary>
		public string DataDrivenLoggingConfigurationXml { get; set; }
	}
}
