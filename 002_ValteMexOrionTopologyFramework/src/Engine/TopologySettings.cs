/*
 * Holds the limits for a topology run. The parameterless constructor sets defaults of 20, 3 and
 * 10000, the copy constructor takes the values of another instance, and ToString lists each
 * setting on its own line.
 */
using System.Text;

namespace ValteMex.Orion.Topology.Framework.Engine
{
	public sealed class TopologySettings
	{
		public int MaxIterationForFeatureProviders { get; set; }
		public int MaxIdenticalHashesForNewNodes { get; set; }
		public int MaxNewNodesGeneratedByLinkProvider { get; set; }
		/// <summary>
		/// This property is static and shared by every instance, so the copy constructor does not
		/// copy it, yet ToString still reports it.
		/// </summary>
		public static bool SkipMacAddressComparisonForLayer2 { get; set; }
		
		public TopologySettings()
		{
			this.MaxIterationForFeatureProviders = 20;
			this.MaxIdenticalHashesForNewNodes = 3;
			this.MaxNewNodesGeneratedByLinkProvider = 10000;
		}

		public TopologySettings(TopologySettings orig)
		{
			this.MaxIterationForFeatureProviders = orig.MaxIterationForFeatureProviders;
			this.MaxIdenticalHashesForNewNodes = orig.MaxIdenticalHashesForNewNodes;
			this.MaxNewNodesGeneratedByLinkProvider = orig.MaxNewNodesGeneratedByLinkProvider;
		}

		public override string ToString()
		{
			var sb = new StringBuilder();

			sb.AppendFormat("MaxIterationForFeatureProviders = {0}\n", MaxIterationForFeatureProviders);
			sb.AppendFormat("MaxIdenticalHashesForNewNodes = {0}\n", MaxIdenticalHashesForNewNodes);
			sb.AppendFormat("MaxNewNodesGeneratedByLinkProvider = {0}\n", MaxNewNodesGeneratedByLinkProvider);
			sb.AppendFormat("SkipMacAddressComparisonForLayer2 = {0}\n", SkipMacAddressComparisonForLayer2);

			return sb.ToString();
		}
	}
}
