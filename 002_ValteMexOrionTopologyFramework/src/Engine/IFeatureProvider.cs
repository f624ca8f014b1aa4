namespace ValteMex.Orion.Topology.Framework.Engine
{
	public interface IFeatureProvider
	{
		/// <summary>
		/// Returns true when the node gained anything.
		/// </summary>
		bool AddFeatures(INode node);
	}
}
