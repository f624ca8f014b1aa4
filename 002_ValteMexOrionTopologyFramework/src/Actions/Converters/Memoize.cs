using System;

namespace ValteMex.Orion.Topology.Framework.Actions.Converters
{
	public static class Memoize
	{
		/// <summary>
		/// For immutable values: every value equal to one seen before is replaced by that first
		/// instance, so equal values share one object.
		/// </summary>
		public static Memoize<T, T> CreateForImmutable<T>() where T : class, IEquatable<T>
		{
			return new Memoize<T, T>(it => it);
		}
	}
}
