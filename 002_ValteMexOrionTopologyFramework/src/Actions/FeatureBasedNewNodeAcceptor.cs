/*
 * Accepts a new node only when the node reports having the feature whose id was given to the
 * constructor; the id is fixed for the acceptor's lifetime.
 */
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Features;

namespace ValteMex.Orion.Topology.Framework.Actions
{
	public sealed class FeatureBasedNewNodeAcceptor : INewNodeAcceptor
	{
		private readonly int featureId;

		public FeatureBasedNewNodeAcceptor(int featureId)
		{
			this.featureId = featureId;
		}

		public bool Accepts(INode newNode)
		{
			return newNode.HasFeature(featureId);
		}
	}
}
