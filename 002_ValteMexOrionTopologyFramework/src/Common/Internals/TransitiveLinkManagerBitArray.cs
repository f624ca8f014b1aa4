/*
 * Precomputes, for every link of type T from a node to a neighbour, the set of nodes reachable by
 * following T links onward from that neighbour. Each result is stored as a BitArray keyed by the
 * 64-bit combination of the start and neighbour ids. Only nodes that are a source or target of
 * some T link receive a bit index, which keeps every array that short. All traversal happens in
 * the constructor through the recursive TestNode; the repository is then released, so the query
 * methods answer from the stored bits alone.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ValteMex.Logging;
using ValteMex.Orion.Topology.Framework.Common.Collections;
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Framework.Common.Internals
{
    internal class TransitiveLinkManagerBitArray<T> : ITransitiveLinkManager
        where T : class, ILinkTo
    {
        /// <summary>
        /// The key is built by ArithmeticHelper.CreateInt64 from the start node id and the
        /// neighbour id, and each value has one bit per indexed node.
        /// </summary>
        private readonly Dictionary<long, BitArray> StartOverToBitArray = new Dictionary<long, BitArray>();
        private readonly Dictionary<NID, int> MapNodeIdToIndex;
        private readonly List<NID> MapIndexToNodeId;
        private readonly int MaxSizeOfBitArray;
        private INodeRepository allNodes;
        private static readonly Log log = new Log();

        public TransitiveLinkManagerBitArray(INodeRepository nodes)
        {
            this.allNodes = nodes;

            // Endpoints of every T link are collected here, so any node reached during traversal
            // already has an index.
            HashSet<NID> importantNodes = new HashSet<NID>();
            this.allNodes.AllNodes().SelectMany(it => it.GetLinksOfType<T>().Select(link => new KeyValuePair<NID, NID>(link.SourceNodeId, link.TargetNodeId))).ForEachItem(pair =>
                                                                                                                                                                   {
                                                                                                                                                                       importantNodes.Add(pair.Key);
                                                                                                                                                                       importantNodes.Add(pair.Value);
                                                                                                                                                                   });

            MapNodeIdToIndex = new Dictionary<NID, int>(importantNodes.Count);
            MapIndexToNodeId = new List<NID>(importantNodes.Count);
            {
                // Indices follow HashSet enumeration order. The two maps are inverses:
                // MapIndexToNodeId[MapNodeIdToIndex[id]] equals id.
                int index = 0;
                foreach (var node in importantNodes)
                {
                    MapNodeIdToIndex.Add(node, index);
                    MapIndexToNodeId.Add(node);
                    index++;
                }
            }

            MaxSizeOfBitArray = MapNodeIdToIndex.Count;

            var nodesWithConnectionToOtherNode = allNodes.AllNodes().Where(node => node.GetLinksOfType<T>().AnyItems()).ToArray();

            int numberOfTransitiveConnections = 0;

            foreach (INode node in nodesWithConnectionToOtherNode)
            {
                foreach (var neighbourConnections in node.GetLinksOfType<T>())
                {
                    // Fresh sets are used for each link, so each search is independent. The start
                    // node is marked in advance, so a path that loops back to it stops there and
                    // neither records it nor passes through it.
                    HashSet<NID> alreadyTestedStartNodes = new HashSet<NID>();
                    HashSet<NID> foundConnections = new HashSet<NID>();

                    alreadyTestedStartNodes.Add(node.Id);

                    // Example: with links A→B, B→C and C→A, the search for link A→B visits B, then
                    // C, then halts at the premarked A. The bits for B and C are set, and the
                    // neighbour itself is included.
                    TestNode(allNodes.GetNodeById(neighbourConnections.TargetNodeId), alreadyTestedStartNodes, foundConnections);

                    long startOverId = ArithmeticHelper.CreateInt64(node.Id.Value, neighbourConnections.TargetNodeId.Value);

                    // Links with the same start and target share one key, so their results are
                    // OR-ed into the same array.
                    BitArray currentConnectionStore = StartOverToBitArray.GetValueOrNull(startOverId);
                    if (currentConnectionStore == null)
                    {
                        currentConnectionStore = new BitArray(MaxSizeOfBitArray);
                        StartOverToBitArray.Add(startOverId, currentConnectionStore);
                    }

                    foreach (var targetNodeId in foundConnections)
                    {
                        // Every node found is the target of some T link, so the indexer cannot
                        // miss.
                        int indexOfTargetNode = MapNodeIdToIndex[targetNodeId];
                        currentConnectionStore.Set(indexOfTargetNode, true);
                        // Counts bits set per link, so a node reached through several links is
                        // counted each time.
                        numberOfTransitiveConnections++;
                    }
                }
            }

            // TestNode reads allNodes, so it can only run inside this constructor.
            allNodes = null; // not needed any more

            log.InfoFormat("Number of generated transitive connections: {0}.",
                           numberOfTransitiveConnections);
        }

        public bool AreTransitivelyConnected(NID node1, NID neighbour, NID node2)
        {
            // The answer is true only when node2 was reached from neighbour with node1 as the
            // start, which requires that a T link from node1 to neighbour existed during
            // construction.
            long key = ArithmeticHelper.CreateInt64(node1.Value, neighbour.Value);
            BitArray valueForTestedConnection = StartOverToBitArray.GetValueOrNull(key);
            if (valueForTestedConnection == null)
            {
                return false;
            }

            // A node outside the index took part in no T link, so it cannot be reachable.
            if (!MapNodeIdToIndex.ContainsKey(node2))
            {
                return false;
            }

            int index = MapNodeIdToIndex[node2];
            bool connected = valueForTestedConnection[index];
            return connected;
        }

        public bool AreTransitivelyConnectedWithSomeNode(NID node1, NID neighbour, IReadOnlySet<NID> endNodes)
        {
            long key = ArithmeticHelper.CreateInt64(node1.Value, neighbour.Value);
            BitArray valueForTestedConnection = StartOverToBitArray.GetValueOrNull(key);
            if (valueForTestedConnection == null)
            {
                return false;
            }

            // Picks the shorter loop. For example, with 10 indexed nodes and 50 end nodes,
            // scanning 10 bits and probing the set is cheaper than 50 dictionary lookups.
            if (valueForTestedConnection.Length < endNodes.Count)
            {
                for (int i = 0; i < valueForTestedConnection.Length; i++)
                {
                    if (valueForTestedConnection[i])
                    {
                        var connectedNode = MapIndexToNodeId[i];
                        if (endNodes.Contains(connectedNode))
                        {
                            return true;
                        }
                    }
                }

                return false;
            }

            foreach (NID nodeId in endNodes)
            {
                // End nodes without an index are skipped, since they cannot have been reached.
                if (MapNodeIdToIndex.ContainsKey(nodeId))
                {
                    int idOfNode = MapNodeIdToIndex[nodeId];
                    bool connected = valueForTestedConnection[idOfNode];
                    if (connected)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        private void TestNode(INode currentNode, HashSet<NID> alreadyTested, HashSet<NID> connected)
        {
            // The visited check ends cycles and stops each node from being recorded or expanded
            // twice in one search.
            if (alreadyTested.Contains(currentNode.Id))
            {
                return;
            }

            alreadyTested.Add(currentNode.Id);

            connected.Add(currentNode.Id);

            foreach (NID connectionId in currentNode.GetLinksOfType<T>().Select(it => it.TargetNodeId))
            {
                // Recursion follows each T link depth-first, so the call depth grows with the
                // length of the longest unvisited path.
                INode neighbourNode = allNodes.GetNodeById(connectionId);

                TestNode(neighbourNode, alreadyTested, connected);
            }
        }
    }
}
