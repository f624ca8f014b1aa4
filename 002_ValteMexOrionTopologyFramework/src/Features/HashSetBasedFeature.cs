using System;
using System.Collections;
using System.Collections.Generic;
using ValteMex.Orion.Topology.Framework.Common.Collections;
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Framework.Features
{
	/// <summary>
	/// Base of the features that are a set of values. Null items are never stored.
	/// </summary>
	public abstract class HashSetBasedFeature<T> : IFeature, IAppendOnlyHashSet<T> where T : IEquatable<T>
	{
		private readonly HashSet<T> items = new HashSet<T>();

		public abstract int FeatureID { get; }

		public static TList FromItem<TList>(T item) where TList : HashSetBasedFeature<T>, new()
		{
			var list = new TList();
			list.Add(item);
			return list;
		}

		public void Add(T item)
		{
			AddAndCheck(item);
		}

		/// <summary>
		/// True when the item was not in the set yet.
		/// </summary>
		public bool AddAndCheck(T item)
		{
			if (item == null)
			{
				return false;
			}

			return items.Add(item);
		}

		/// <summary>
		/// True when at least one item was new.
		/// </summary>
		public bool AddRange(IEnumerable<T> range)
		{
			bool changed = false;
			foreach (var item in range)
			{
				changed |= AddAndCheck(item);
			}

			return changed;
		}

		public bool Contains(T item)
		{
			return items.Contains(item);
		}

		public int Count
		{
			get { return items.Count; }
		}

		public bool IsEmpty()
		{
			return items.Count == 0;
		}

		/// <summary>
		/// Order-independent: a sum of the item hashes, wrapping on overflow.
		/// </summary>
		protected int ComputeHashBySum()
		{
			int sum = 0;
			unchecked
			{
				foreach (var item in items)
				{
					sum += item.GetHashCode();
				}
			}

			return sum;
		}

		public IEnumerator<T> GetEnumerator()
		{
			return items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
