/*
 * Holds what a topology run needs: the node factory, phases, duplicate detectors, feature
 * providers, settings and a links filter listener. The two shorter constructors chain to the full
 * one and fill in a DefaultLinksFilterListener and a default TopologySettings. The input sequences
 * are copied into new lists, so later changes to the caller's collections do not reach the
 * configuration.
 */
using System.Collections.Generic;
using System.Linq;

namespace ValteMex.Orion.Topology.Framework.Engine
{
	public sealed class TopologyConfiguration
	{
		public INodeFactory NodeFactory { get; private set; }
		public IEnumerable<IDuplicateDetector> DuplicateDetectors { get; private set; }
		public IEnumerable<IFeatureProvider> FeatureProviders { get; private set; }
		/// <summary>
		/// Unlike the other properties, Phases has a public setter and can be replaced after
		/// construction.
		/// </summary>
		public IEnumerable<ITopologyPhase> Phases { get; set; }
		public TopologySettings Settings { get; private set; }
		public ILinksFilterListener LinksFilterListener { get; private set; }

		public TopologyConfiguration(INodeFactory nodeFactory, IEnumerable<ITopologyPhase> phases, IEnumerable<IDuplicateDetector> duplicateDetectors, IEnumerable<IFeatureProvider> featureProviders) : this(nodeFactory, phases, duplicateDetectors, featureProviders, new DefaultLinksFilterListener())
		{
		}

		public TopologyConfiguration(INodeFactory nodeFactory, IEnumerable<ITopologyPhase> phases, IEnumerable<IDuplicateDetector> duplicateDetectors, IEnumerable<IFeatureProvider> featureProviders, ILinksFilterListener filterListener) : this(nodeFactory, phases, duplicateDetectors, featureProviders, filterListener, new TopologySettings())
		{
		}

		public TopologyConfiguration(INodeFactory nodeFactory, IEnumerable<ITopologyPhase> phases, IEnumerable<IDuplicateDetector> duplicateDetectors, IEnumerable<IFeatureProvider> featureProviders, ILinksFilterListener filterListener, TopologySettings settings)
		{
			NodeFactory = nodeFactory;
			Phases = new List<ITopologyPhase>(phases);
			DuplicateDetectors = new List<IDuplicateDetector>(duplicateDetectors);
			FeatureProviders = new List<IFeatureProvider>(featureProviders);
			Settings = settings;
			LinksFilterListener = filterListener;
		}

		/// <summary>
		/// Sets empty sequences rather than null, so later enumeration still works but yields
		/// nothing. Phases, NodeFactory and Settings are left as they are.
		/// </summary>
		internal void CleanUpProviders()
		{
			FeatureProviders = Enumerable.Empty<IFeatureProvider>();
			DuplicateDetectors = Enumerable.Empty<IDuplicateDetector>();
		}
	}
}
