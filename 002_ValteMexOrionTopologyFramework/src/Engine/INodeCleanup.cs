namespace ValteMex.Orion.Topology.Framework.Engine
{
	/// <summary>
	/// Lets the engine empty a node that was found to be a duplicate of another one.
	/// </summary>
	internal interface INodeCleanup
	{
		void DoCleanup();
	}
}
