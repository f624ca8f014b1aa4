/*
 * Turns sets, bidirectional maps and multi-dictionaries into strings for display. Each type has
 * two forms. The PropertyGrid form wraps a string array in ArrayItems so the grid can expand it.
 * The log form is a lazy sequence of strings. Every item or pair is formatted with its own
 * ToString, and pairs are written as "key => value".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

using ValteMex.Orion.Topology.Framework.Common.Collections;

namespace ValteMex.Orion.Topology.Framework.Common
{
	public static class FormatterExtension
	{
		/// <summary>
		/// ExpandableObjectConverter lets a PropertyGrid open this object, and ArrayConverter on
		/// Items shows each element as its own row; the collapsed row shows ToString, e.g. "Items:
		/// 3".
		/// </summary>
		[TypeConverter(typeof(ExpandableObjectConverter))]
		class ArrayItems<TItem>
		{
			[TypeConverter(typeof(ArrayConverter))]
			public TItem[] Items { get; set; }

			public override string ToString()
			{
				return "Items: " + Items.Count();
			}
		}


		// Set
		public static object FormatForPropertyGrid<T>(this IReadOnlySet<T> set) where T : IEquatable<T>
		{
			// ToArray enumerates now, so the grid shows the set as it was at this call.
			var items = set.Select(it => it.ToString()).ToArray();
			return new ArrayItems<string> { Items = items };
		}

		public static IEnumerable<string> FormatForLog<T>(this IReadOnlySet<T> set) where T : IEquatable<T>
		{
			// Deferred: the set is read only when the result is enumerated, so the log sees it as
			// it is then.
			return set.Select(it => it.ToString());
		}


		// Bidirectional dictionary
		public static object FormatForPropertyGrid<TKey, TValue>(this IReadOnlyBidirectionalMap<TKey, TValue> dict) where TKey : IEquatable<TKey> where TValue : IEquatable<TValue>
		{
			// A key 1 mapped to "a" becomes "1 => a".
			var items = dict.EnumeratePairs().Select(it => it.Key.ToString() + " => " + it.Value.ToString()).ToArray();
			return new ArrayItems<string> { Items = items };
		}

		public static IEnumerable<string> FormatForLog<TKey, TValue>(this IReadOnlyBidirectionalMap<TKey, TValue> dict) where TKey : IEquatable<TKey> where TValue : IEquatable<TValue>
		{
			return dict.EnumeratePairs().Select(it => it.Key.ToString() + " => " + it.Value.ToString());
		}


		// MultiDictionary
		public static object FormatForPropertyGrid<TKey, TValue>(this Collections.MultiDictionary<TKey, TValue> dict) where TKey : IEquatable<TKey> where TValue : IEquatable<TValue>
		{
			var items = dict.EnumeratePairs().Select(it => it.Key.ToString() + " => " + it.Value.ToString()).ToArray();
			return new ArrayItems<string> { Items = items };
		}

		public static IEnumerable<string> FormatForLog<TKey, TValue>(this Collections.MultiDictionary<TKey, TValue> dict) where TKey : IEquatable<TKey> where TValue : IEquatable<TValue>
		{
			return dict.EnumeratePairs().Select(it => it.Key.ToString() + " => " + it.Value.ToString());
		}
	}
}
