namespace ValteMex.Orion.Topology.Framework.Engine
{
	/// <summary>
	/// Removes or moves the links a phase found before they are added to the nodes.
	/// </summary>
	public interface INewLinksFilter : ITopologyPhaseAction
	{
		void Filter(INodeRepository nodeRepository, NewNodeLinksManager newLinksManager);
	}
}
