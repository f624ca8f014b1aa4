namespace ValteMex.Orion.Topology.Framework.Engine
{
	/// <summary>
	/// Creates nodes with fresh ids; every node created is also kept in the repository.
	/// </summary>
	public interface INodeFactory : INodeRepository
	{
		INode Create();
	}
}
