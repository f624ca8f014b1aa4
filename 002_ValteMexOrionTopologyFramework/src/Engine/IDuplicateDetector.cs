using ValteMex.Orion.Topology.Framework.Common;

namespace ValteMex.Orion.Topology.Framework.Engine
{
	public interface IDuplicateDetector
	{
		/// <summary>
		/// The id of an already known node the tested node stands for, or None.
		/// </summary>
		Maybe<NID> DetectDuplicate(INode testedNode);

		void Actualize(INode node);
	}
}
