/*
 * Precomputes, for links of type T, every triple (start, over, end) where start links directly to
 * over and end is reachable from over along T links without passing through start. Queries then
 * become hash-set lookups. The constructor runs one depth-first search per link and stores the
 * triples. It then drops the repository, so TestNode only works during construction.
 */
using System.Collections.Generic;
using System.Linq;

using ValteMex.Orion.Topology.Framework.Common.Collections;
using ValteMex.Orion.Topology.Framework.Engine;

using ValteMex.Logging;

namespace ValteMex.Orion.Topology.Framework.Common.Internals
{
	using NID = ValteMex.Orion.Topology.Framework.Engine.NID;

	class TransitiveLinkManager<T> : ITransitiveLinkManager
		where T : class, ILinkTo
	{
		static readonly Log log = new Log();

		// This structure is used for representing path through links:  Start -> Over -> End

		struct StartOverTarget : System.IEquatable<StartOverTarget>
		{
			readonly int Start;
			readonly int Over;
			readonly int End;

			public StartOverTarget(int start, int over, int end)
			{
				Start = start;
				Over = over;
				End = end;
			}

			public bool Equals(StartOverTarget other)
			{
				return Start == other.Start && Over == other.Over && End == other.End;
			}

			public override int GetHashCode()
			{
				// Shifts move the ids into different bit ranges before XOR, e.g. (1,2,3) gives 1 ^
				// 0x200 ^ 0x30000 = 0x30201; larger ids overlap, and Equals still compares all
				// three.
				var hashStart = Start;
				var hashOver = Over << 8;
				var hashEnd = End << 16;
				return hashStart ^ hashEnd ^ hashOver;
			}

			public override bool Equals(object obj)
			{
				if(!(obj is StartOverTarget))
				{
					return false;
				}
				return Equals((StartOverTarget)obj);
			}
		}


		public TransitiveLinkManager(INodeRepository nodes)
		{
			allNodes = nodes;

			// Only nodes with some links are interesting
			INode[] allConnectedNodes = allNodes.AllNodes().Where(node => node.GetLinksOfType<T>().AnyItems()).ToArray();
			int allTransitiveConnections = 0;
			foreach(INode sourceNode in allConnectedNodes)
			{
				foreach(T sourceLink in sourceNode.GetLinksOfType<T>())
				{
					// Fresh sets for each link keep the searches independent, and seeding
					// alreadyTested with the source stops the walk from going back through the
					// start node.
					HashSet<NID> alreadyTested = new HashSet<NID>();
					HashSet<NID> connected = new HashSet<NID>();

					alreadyTested.Add(sourceNode.Id);

					// The link target itself lands in connected, so (start, over, over) is stored
					// too, unless the target is the source.
					TestNode(allNodes.GetNodeById(sourceLink.TargetNodeId), alreadyTested, connected);

					foreach(NID connectedNode in connected)
					{
						AddElement(sourceNode.Id.Value, sourceLink.TargetNodeId.Value, connectedNode.Value);
						++allTransitiveConnections;
					}
				}
			}

			// TestNode reads allNodes, so after this line it must not be called.
			allNodes = null;
			log.InfoFormat("Number of generated transitive connections: {0}", allTransitiveConnections);
		}

		void AddElement(int start, int over, int end)
		{
			nodeToNode.Add(new StartOverTarget(start, over, end));
		}

		public bool AreTransitivelyConnected(NID node1, NID neighbour, NID node2)
		{
			return nodeToNode.Contains(new StartOverTarget(node1.Value, neighbour.Value, node2.Value));
		}


		/// <summary>
		/// Checks each end node in turn and returns false for an empty set.
		/// </summary>
		public bool AreTransitivelyConnectedWithSomeNode(NID node1, NID neighbour, IReadOnlySet<NID> endNodes)
		{
			foreach(var end in endNodes)
			{
				if(AreTransitivelyConnected(node1, neighbour, end))
				{
					return true;
				}
			}

			return false;
		}


		// test all nodes connected to current one
		void TestNode(INode currentNode, HashSet<NID> alreadyTested, HashSet<NID> connected)
		{
			// Checking before adding stops cycles from recursing forever; each node is visited at
			// most once per search.
			if(alreadyTested.Contains(currentNode.Id))
			{
				return;
			}

			alreadyTested.Add(currentNode.Id);
			connected.Add(currentNode.Id);

			IEnumerable<NID> allDirectlyConnectedNodeIds =
								from link in currentNode.GetLinksOfType<T>()
								select link.TargetNodeId;

			foreach(var nodeId in allDirectlyConnectedNodeIds)
			{
				INode connectedNode = allNodes.GetNodeById(nodeId);
				TestNode(connectedNode, alreadyTested, connected);
			}
		}

		readonly INodeRepository allNodes;
		/// <summary>
		/// Holds all triples; lookups compare start, over and end exactly, so order matters.
		/// </summary>
		readonly HashSet<StartOverTarget> nodeToNode = new HashSet<StartOverTarget>();
	}
}
