/*
 * Extension methods for null checks on any instance, an equality test that treats a null receiver
 * as unequal to everything, and an emptiness test for sequences.
 */
using System.Collections.Generic;
using System.Linq;

namespace ValteMex.Orion.Topology.Framework
{
	public static class ObjectExtension
	{
		public static bool IsNull(this object instance)
		{
			return instance == null;
		}

		public static bool IsNotNull(this object instance)
		{
			return instance != null;
		}

		/// <summary>
		/// Null is never equal, not even to null.
		/// </summary>
		public static bool IsEqual<T>(this T instance, T other)
			where T : System.IEquatable<T>
		{
			if (instance == null)
			{
				return false;
			}

			return instance.Equals(other);
		}

		public static bool IsEmpty<T>(this IEnumerable<T> instance)
		{
			// Any stops at the first element, so a lazy sequence is not run through in full.
			return !instance.Any();
		}
	}
}
