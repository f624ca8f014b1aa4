/*
 * Creates topology nodes with consecutive ids and keeps each one so it can later be found by id or
 * listed. The public Create returns the factory typed as INodeFactory; the same object serves
 * INodeRepository through explicit interface members, so callers reach lookup by casting. Each
 * node is a TopologyNodeInfo holding features keyed by feature id and its links in a LinksStorage.
 * Creation, lookup and listing all lock the node dictionary.
 */
using System.Collections.Generic;
using System.Linq;
using ValteMex.Orion.Topology.Framework.Common;
using ValteMex.Orion.Topology.Framework.Engine.Internals;

namespace ValteMex.Orion.Topology.Framework.Engine
{
	public sealed class NodeFactory : INodeFactory, INodeRepository
	{
		private NodeFactory() {}

		#region Helper Classes

		/// <summary>
		/// Setting a feature replaces any earlier one with the same FeatureID. Every new node
		/// starts out with an empty IP address list and MAC address list. DoCleanup empties both
		/// the features and the links.
		/// </summary>
		internal sealed class TopologyNodeInfo : INode, INodeCleanup
		{
			public TopologyNodeInfo(NID id)
			{
				Id = id;
				this.SetFeature(new Features.IpAddressList());
				this.SetFeature(new Features.MacAddressList());
			}

			public NID Id { get; private set; }

			readonly Dictionary<int, IFeature> features = new Dictionary<int, IFeature>();

			public bool HasFeature(int featureId)
			{
				return features.ContainsKey(featureId);
			}

			/// <summary>
			/// If the feature stored under this id is not a T, the cast throws InvalidCastException
			/// instead of returning None.
			/// </summary>
			public Maybe<T> GetFeature<T>(int featureId) where T : IFeature
			{
				IFeature value;
				if (features.TryGetValue(featureId, out value))
				{
					return Maybe.Some((T)value);
				}

				return Maybe.None<T>();
			}

			public void SetFeature<T>(T value) where T : IFeature
			{
				features[value.FeatureID] = value;
			}

			public IEnumerable<IFeature> GetFeatures()
			{
				// Returns a copied array, so later SetFeature calls do not change what the caller
				// holds.
				return features.Values.ToArray();
			}

			readonly LinksStorage links = new LinksStorage();

			public void AddLinkTo(ILinkTo linkTo)
			{
				links.AddLinkTo(linkTo);
			}

			public IEnumerable<ILinkTo> GetLinks()
			{
				return links.GetLinks();
			}

			public IEnumerable<T> GetLinksOfType<T>() where T : class, ILinkTo
			{
				return links.GetLinksOfType<T>();
			}

			public override string ToString()
			{
				return "Id: " + Id + " Links: " + links.GetTotalLinksCount();
			}

			void INodeCleanup.DoCleanup()
			{
				features.Clear();
				links.Clear();
			}

		}

		#endregion

		public static INodeFactory Create()
		{
			return new NodeFactory();
		}

		/// <summary>
		/// Next id to hand out, starting at 1. It is read and advanced inside the lock, so
		/// concurrent Create calls get distinct ids.
		/// </summary>
		private int currentId = 1;
		readonly Dictionary<NID, INode> nodes = new Dictionary<NID, INode>();

		INode INodeRepository.GetNodeById(NID id)
		{
			lock (nodes)
			{
				return nodes.GetValueOrNull(id);
			}
		}

		INode INodeFactory.Create()
		{
			lock (nodes)
			{
				var id = currentId;
				currentId++;

				var newNode = new TopologyNodeInfo(new NID(id));
				nodes.Add(new NID(id), newNode);
				return newNode;
			}
		}

		IEnumerable<INode> INodeRepository.AllNodes()
		{
			lock (nodes)
			{
				// ToArray runs inside the lock, so the caller gets a copy that later Create calls
				// cannot change during enumeration.
				return nodes.Values.ToArray();
			}
		}
		public override string ToString()
		{
			return "Generated nodes: " + nodes.Count + " NextId: " + currentId;
		}

	}

}
