using ValteMex.Orion.Topology.Framework.Common.Internals;
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Framework.Common
{
	public static class TransitiveLinkManagerFactory
	{
		/// <summary>
		/// Whatever TLink is, the bit-array implementation is returned.
		/// </summary>
		public static ITransitiveLinkManager Create<TLink>(INodeRepository nodes) where TLink: class, ILinkTo
		{
			return new TransitiveLinkManagerBitArray<TLink>(nodes);
		}
	}
}
