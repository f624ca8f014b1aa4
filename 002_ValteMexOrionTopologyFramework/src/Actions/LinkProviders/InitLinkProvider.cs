using System.Collections.Generic;
using System.Linq;

using ValteMex.Orion.Topology.Framework.Common;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Features;

namespace ValteMex.Orion.Topology.Framework.Actions.LinkProviders
{
	/// <summary>
	/// Builds the provider that starts a topology: it creates one node for every known NodeID and
	/// finds no links.
	/// </summary>
	public static class InitLinkProvider
	{
		/// <summary>
		/// Null ids are dropped and repeated ones collapse; nodes are created in the order of the
		/// ids.
		/// </summary>
		public static ILinkProvider CreateByNodeID(string name, INodeFactory nodeFactory, IEnumerable<NodeID> nodeIds)
		{
			var ids = new List<NodeID>();
			var seen = new HashSet<NodeID>();
			foreach (var id in nodeIds.Where(it => it != null))
			{
				if (seen.Add(id))
				{
					ids.Add(id);
				}
			}

			return new InitLinkProviderByNodeID(name, nodeFactory, ids);
		}

		private sealed class InitLinkProviderByNodeID : ILinkProvider
		{
			private readonly string name;
			private readonly INodeFactory nodeFactory;
			private readonly List<NodeID> nodeIds;
			private readonly HashSet<NodeID> knownNodeIds = new HashSet<NodeID>();
			private int nextIndex;

			public bool CanGenerateNodes => true;

			public InitLinkProviderByNodeID(string name, INodeFactory nodeFactory, List<NodeID> nodeIds)
			{
				this.name = name;
				this.nodeFactory = nodeFactory;
				this.nodeIds = nodeIds;
			}

			public void Actualize(INode nodeInfo)
			{
				var nodeId = nodeInfo.GetFeature<NodeID>(FeatureId.NodeID);
				if (nodeId.HasValue)
				{
					knownNodeIds.Add(nodeId.Value);
				}
			}

			public IEnumerable<ILinkTo> GetLinksToCurrentNodes(INode nodeInfo)
			{
				return Enumerable.Empty<ILinkTo>();
			}

			/// <summary>
			/// The node asked about does not matter: the next NodeID no node holds yet becomes a
			/// new node.
			/// </summary>
			public Maybe<INode> GetNewNode(INode nodeInfo)
			{
				while (nextIndex < nodeIds.Count && knownNodeIds.Contains(nodeIds[nextIndex]))
				{
					nextIndex++;
				}

				if (nextIndex == nodeIds.Count)
				{
					return Maybe.None<INode>();
				}

				var node = nodeFactory.Create();
				node.SetFeature(nodeIds[nextIndex]);
				return Maybe.Some(node);
			}

			public void RejectDuplicate(INode existingNode, INode duplicate)
			{
				Actualize(existingNode);
				Actualize(duplicate);
			}

			public override string ToString()
			{
				return name;
			}
		}
	}
}
