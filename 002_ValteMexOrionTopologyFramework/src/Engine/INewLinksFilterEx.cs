namespace ValteMex.Orion.Topology.Framework.Engine
{
	/// <summary>
	/// A filter that shares data with the other filters of its phase through the container.
	/// </summary>
	public interface INewLinksFilterEx : INewLinksFilter
	{
		void Filter(INodeRepository nodeRepository, NewNodeLinksManager newLinksManager, IDataContainer container);
	}
}
