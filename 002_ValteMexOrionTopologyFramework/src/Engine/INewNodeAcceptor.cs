namespace ValteMex.Orion.Topology.Framework.Engine
{
	public interface INewNodeAcceptor
	{
		/// <summary>
		/// Decides whether a newly found node is taken in; false rejects it.
		/// </summary>
		bool Accepts(INode newNode);
	}
}
