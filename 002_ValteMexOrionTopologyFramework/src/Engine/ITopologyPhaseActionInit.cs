namespace ValteMex.Orion.Topology.Framework.Engine
{
	/// <summary>
	/// An action that is initialized when its phase starts, before any node is processed.
	/// </summary>
	public interface ITopologyPhaseActionInit : ITopologyPhaseAction
	{
		void Initialize(TopologyConfiguration configuration, ITopologyPhase parentPhase, TopologyPhaseContext phaseContext);
	}
}
