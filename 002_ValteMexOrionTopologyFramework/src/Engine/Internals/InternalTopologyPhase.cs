/*
 * Pairs a topology phase with the feature providers and duplicate detectors it should use. They
 * are taken from the configuration only when at least one of the phase's direct link providers can
 * generate nodes; otherwise they are empty sequences. Both cleanup methods drop these references,
 * and CleanUp also clears the wrapped phase's own lists.
 */
using System.Collections.Generic;
using System.Linq;

namespace ValteMex.Orion.Topology.Framework.Engine.Internals
{
	internal sealed class InternalTopologyPhase
	{
		public ITopologyPhase Phase { get; private set; }
		public IEnumerable<IFeatureProvider> FeatureProviders { get; private set; }
		public IEnumerable<IDuplicateDetector> DuplicateDetectors { get; private set; }
	
		public InternalTopologyPhase(ITopologyPhase phase, TopologyConfiguration configuration)
		{
			Phase = phase;

			if (phase.DirectLinkProviders.Any(it => it.CanGenerateNodes))
			{
				FeatureProviders = configuration.FeatureProviders;
				DuplicateDetectors = configuration.DuplicateDetectors;
			}
			else
			{
				FeatureProviders = Enumerable.Empty<IFeatureProvider>();
				DuplicateDetectors = Enumerable.Empty<IDuplicateDetector>();
			}
		}

		/// <summary>
		/// After this call both properties are null rather than empty, so code that enumerates them
		/// afterwards would throw.
		/// </summary>
		public void CleanUpAfterNewNodesGenerated()
		{
			FeatureProviders = null;
			DuplicateDetectors = null;
		}

		public void CleanUp()
		{
			Phase.DoCleanup();
			DuplicateDetectors = null;
			FeatureProviders = null;
		}
	}
}
