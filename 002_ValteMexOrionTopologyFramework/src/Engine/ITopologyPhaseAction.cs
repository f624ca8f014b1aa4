namespace ValteMex.Orion.Topology.Framework.Engine
{
	/// <summary>
	/// Marks the actions a topology phase is made of.
	/// </summary>
	public interface ITopologyPhaseAction
	{
	}
}
