namespace ValteMex.Orion.Topology.Framework.Engine
{
	/// <summary>
	/// Folds the feature of a duplicate node into the existing node; true when the existing node
	/// changed.
	/// </summary>
	public interface IFeatureMerge
	{
		bool Merge(INode existingNode, INode duplicate);
	}
}
