namespace ValteMex.Orion.Topology.Framework.Engine
{
	/// <summary>
	/// Hash of a feature's content, used to recognise nodes generated again and again.
	/// </summary>
	public interface IGetHash
	{
		int GetHash();
	}
}
