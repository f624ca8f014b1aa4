namespace ValteMex.Orion.Topology.Framework.Engine
{
	public interface IFeature
	{
		/// <summary>
		/// Id the feature is stored under on a node; the shown features return a FeatureId constant
		/// here.
		/// </summary>
		int FeatureID { get; }
	}
}
