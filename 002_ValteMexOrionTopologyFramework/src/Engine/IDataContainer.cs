using ValteMex.Orion.Topology.Framework.Common;

namespace ValteMex.Orion.Topology.Framework.Engine
{
	public interface IDataContainer
	{
		/// <summary>
		/// Values are stored and fetched by string key; reads return Maybe rather than null.
		/// </summary>
		bool Register<T>(string key, T value);
		Maybe<T> GetValue<T>(string key);
	}
}
