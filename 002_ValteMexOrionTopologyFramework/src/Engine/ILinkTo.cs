using ValteMex.Orion.Topology.Framework.Common;

namespace ValteMex.Orion.Topology.Framework.Engine
{
	/// <summary>
	/// A link stored on its source node, pointing to the target node.
	/// </summary>
	public interface ILinkTo
	{
		NID SourceNodeId { get; }
		NID TargetNodeId { get; }
		string Generator { get; }

		ILinkTo Copy();

		/// <summary>
		/// The same link seen from the target node; None when the link has no reverse form.
		/// </summary>
		Maybe<ILinkTo> CreateInverted();
	}
}
