/*
 * Exposes a HashSet through the read-only set interface without copying it, so the wrapper
 * reflects later changes made to the underlying set by its owner.
 */
using System;
using System.Collections.Generic;

namespace ValteMex.Orion.Topology.Framework.Common.Collections
{
	public sealed class ReadOnlySetWrapper<T> : IReadOnlySet<T> where T : IEquatable<T>
	{
		private readonly HashSet<T> set;

		public static IReadOnlySet<T> Wrap(HashSet<T> set)
		{
			return new ReadOnlySetWrapper<T>(set);
		}

		public ReadOnlySetWrapper(HashSet<T> set)
		{
			ParameterCheck.IsNotNull(set, nameof(set));
			this.set = set;
		}

		/// <summary>
		/// Contains, Count and enumeration all delegate straight to the wrapped set.
		/// </summary>
		public bool Contains(T item) => set.Contains(item);

		public int Count => set.Count;

		public IEnumerator<T> GetEnumerator()
		{
			return set.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
