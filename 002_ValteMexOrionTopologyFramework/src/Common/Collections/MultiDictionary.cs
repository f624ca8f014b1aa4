/*
 * Maps each key to a set of distinct values, creating the set on the first Add for that key.
 * Lookups return read-only views of the live sets, pairs can be enumerated flat, and
 * AddRangeAndCheckNew reports whether a batch stored anything new.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValteMex.Orion.Topology.Framework.Common.Collections
{
	public sealed class MultiDictionary<TKey, TValue> where TKey : IEquatable<TKey> where TValue : IEquatable<TValue>
	{
		private readonly Dictionary<TKey, HashSet<TValue>> dict = new Dictionary<TKey, HashSet<TValue>>();

		public MultiDictionary() { }

		/// <summary>
		/// Builds a map with fresh sets, so later adds to either map leave the other unchanged; if
		/// keyCopy turns two keys into equal ones, Dictionary.Add throws.
		/// </summary>
		public MultiDictionary<TKey, TValue> Copy(Func<TKey, TKey> keyCopy, Func<TValue, TValue> valueCopy)
		{
			var ret = new MultiDictionary<TKey, TValue>();

			foreach (var it in dict)
				ret.dict.Add(keyCopy(it.Key), new HashSet<TValue>(it.Value.Select(valueCopy)));

			return ret;
		}

		public bool Any() => dict.Any();

		public bool IsEmpty() => !Any();
		
		public void Add(TKey key, TValue value)
		{
			var values = dict.GetValueOrNull(key);
			if (values == null)
			{
				values = new HashSet<TValue>();
				dict.Add(key, values);
			}

			// HashSet ignores a value already present under this key, so duplicates never raise
			// the counts.
			values.Add(value);
		}

		public void AddWithNullCheck(TKey key, TValue value)
		{
			// Pairs with a null key or value are dropped without error.
			if (key != null && value != null)
			{
				Add(key, value);
			}
		}

		public bool ContainsKey(TKey key)
		{
			return dict.ContainsKey(key);
		}

		public bool DoesNotContainKey(TKey key)
		{
			// Unlike ContainsKey, this also treats a key whose set is empty as absent.
			return !dict.ContainsKey(key) || dict[key].IsEmpty();
		}

		public IReadOnlySet<TValue> GetValuesForKey(TKey key)
		{
			// The wrapper shares the stored set, so later Adds for this key show through it;
			// missing keys get a shared empty set with no allocation.
			if (dict.TryGetValue(key, out var values))
				return new ReadOnlySetWrapper<TValue>(values);
			return EmptyReadOnlySet<TValue>.Empty;
		}

		public IEnumerable<KeyValuePair<TKey, TValue>> EnumeratePairs()
		{
			foreach (var pair in dict)
				foreach (var it in pair.Value)
					yield return new KeyValuePair<TKey, TValue>(pair.Key, it);
		}

		public override string ToString()
		{
			return "Items: " + dict.Count;
		}

		/// <summary>
		/// Counts distinct keys, not values: a→{1,2} and b→{3} give Count 2 but GetValuesCount 3.
		/// </summary>
		public int Count => dict.Count;

		public int GetValuesCount()
		{
			return dict.Values.Any() ? dict.Values.Select(it => it.Count).Sum() : 0;
		}

		public void AddRange<T>(IEnumerable<T> range, Func<T, TKey> keySelector, Func<T, TValue> valueSelector)
		{
			foreach (var item in range)
			{
				var key = keySelector(item);
				var value = valueSelector(item);
				AddWithNullCheck(key, value);
			}
		}

		/// <summary>
		/// Because sets skip duplicates, a changed total means at least one new pair was stored;
		/// e.g. 3 values plus one existing and one new pair gives 4, so true.
		/// </summary>
		public bool AddRangeAndCheckNew<T>(IEnumerable<T> range, Func<T, TKey> keySelector, Func<T, TValue> valueSelector)
		{
			var oldCount = GetValuesCount();
			AddRange(range, keySelector, valueSelector);
			var newCount = GetValuesCount();
			return oldCount != newCount;
		}

		public IReadOnlySet<TKey> GetKeys() => new ImmutableHashSet<TKey>(dict.Keys);

		private sealed class EmptyReadOnlySet<T> : IReadOnlySet<T> where T : IEquatable<T>
		{
			public static readonly EmptyReadOnlySet<T> Empty = new EmptyReadOnlySet<T>();

			public bool Contains(T item) => false;

			public int Count => 0;

			public IEnumerator<T> GetEnumerator() => Enumerable.Empty<T>().GetEnumerator();

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
		}
	}
}
