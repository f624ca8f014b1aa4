/*
 * Implements IDataContainer as a no-op store: Register always returns false and GetValue always
 * returns an empty Maybe, whatever the key.
 */
using ValteMex.Orion.Topology.Framework.Common;
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Framework.Engine.Internals
{
	internal sealed class EmptyDataContainer : IDataContainer
	{
		public bool Register<T>(string key, T value)
		{
			return false;
		}

		public Maybe<T> GetValue<T>(string key)
		{
			return Maybe.None<T>();
		}
	}
}
