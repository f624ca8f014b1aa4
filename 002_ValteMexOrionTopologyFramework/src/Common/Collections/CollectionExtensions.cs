/*
 * Extension helpers for the collection types in this namespace and for plain enumerables. They
 * fall into three groups: counting shortcuts that use ICountable when the runtime type offers it,
 * lookups on bidirectional maps and MultiDictionary that accept null or Maybe keys and return
 * empty sets instead of failing, and small set utilities. The lookup helpers build on one another;
 * for example, GetDistinctValuesForSourceKeys calls GetValuesForSourceKeys, which calls
 * GetValuesForSourceWithNullCheck.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValteMex.Orion.Topology.Framework.Common.Collections
{
    public static class CollectionExtensions
    {
        public static bool AnyItems<T>(this ICountable<T> items)
        {
            return items.Count > 0;
        }

        public static bool AnyItems<T>(this IEnumerable<T> items)
        {
            // When the sequence also implements ICountable<T>, its Count is read instead of
            // starting an enumeration.
            if (items is ICountable<T> countable)
            {
                return countable.Count > 0;
            }
            return items.Any();
        }

        public static int CountEx<T>(this IEnumerable<T> items)
        {
            // Tests the non-generic ICountable here, unlike AnyItems, which tests ICountable<T>.
            if (items is ICountable countable)
            {
                return countable.Count;
            }
            return items.Count();
        }

        public static List<T> ToList<T>(this IEnumerable<T> items, int capacity)
        {
            // The capacity only preallocates; extra items still grow the list through AddRange.
            List<T> result = new List<T>(capacity);
            result.AddRange(items);
            return result;
        }

        public static IReadOnlySet<TDest> GetValuesForSourceWithNullCheck<TSource, TDest>(
            this IReadOnlyBidirectionalMap<TSource, TDest> map, TSource source)
            where TSource : IEquatable<TSource>
            where TDest : IEquatable<TDest>
        {
            // A null source gives an empty set instead of reaching the map.
            if (source != null)
            {
                return map.GetValuesForSource(source);
            }

            return EmptyReadOnlySet<TDest>.Empty;
        }

        public static IReadOnlySet<TSource> GetValuesForDestinationWithNullCheck<TSource, TDest>(
            this IReadOnlyBidirectionalMap<TSource, TDest> map, TDest dest)
            where TSource : IEquatable<TSource>
            where TDest : IEquatable<TDest>
        {
            if (dest != null)
            {
                return map.GetValuesForDestination(dest);
            }

            return EmptyReadOnlySet<TSource>.Empty;
        }

        public static bool IsEmpty<TSource, TDest>(this IReadOnlyBidirectionalMap<TSource, TDest> map)
            where TSource : IEquatable<TSource>
            where TDest : IEquatable<TDest>
        {
            return !map.Any();
        }

        public static void AddSrcToDestWithNullCheck<TSource, TDest>(this IAppendOnlyBidirectionalMap<TSource, TDest> map, TSource source, TDest dest)
            where TSource : IEquatable<TSource>
            where TDest : IEquatable<TDest>
        {
            // The pair is dropped when either side is null.
            if (source != null && dest != null)
            {
                map.AddSourceToDestination(source, dest);
            }
        }

        /// <summary>
        /// True when at least one of the items was not in the set yet.
        /// </summary>
        public static bool AddRange<T>(this IAppendOnlyHashSet<T> set, IEnumerable<T> items)
        {
            // Relies on Add ignoring duplicates. For example, with the set {1,2}, adding [2,3]
            // moves Count from 2 to 3 and returns true, while adding [1,2] leaves Count at 2 and
            // returns false.
            int countBefore = set.Count;
            foreach (var item in items)
            {
                set.Add(item);
            }

            return countBefore != set.Count;
        }

        /// <summary>
        /// A snapshot of the items; duplicates collapse.
        /// </summary>
        public static IReadOnlySet<T> ToReadOnlySet<T>(this IEnumerable<T> items) where T : IEquatable<T>
        {
            return new ImmutableHashSet<T>(items);
        }

        public static bool DoesNotContain<T>(this IReadOnlySet<T> set, T item)
        {
            return !set.Contains(item);
        }

        /// <summary>
        /// Enumerates no further than the count asked for.
        /// </summary>
        public static bool AtLeast<T>(this IEnumerable<T> items, int count)
        {
            // For example, with two items and count 3, Take yields 2 and the result is false. A
            // count of 0 returns true; a negative count gives 0 != count, which returns false.
            return items.Take(count).Count() == count;
        }

        public static bool IsIntersection<T>(this IReadOnlySet<T> first, IReadOnlySet<T> second)
        {
            // Enumerates first, probes second, and stops at the first shared item.
            return first.Any(second.Contains);
        }

        public static IReadOnlySet<TValue> GetDistinctValuesForKeys<TKey, TValue>(this IDictionary<TKey, TValue> dict, IEnumerable<TKey> keys)
            where TValue : IEquatable<TValue>
        {
            var result = new HashSet<TValue>();
            // Keys missing from dict are skipped, and equal values reached from several keys
            // collapse into one.
            foreach (var key in keys)
            {
                TValue value;
                if (dict.TryGetValue(key, out value))
                {
                    result.Add(value);
                }
            }

            return new ReadOnlySetWrapper<TValue>(result);
        }

        public static IReadOnlySet<TValue> GetDistinctValuesForSourceKeys<TKey, TValue>(this MultiDictionary<TKey, TValue> dict, IEnumerable<TKey> keys)
            where TKey : IEquatable<TKey>
            where TValue : IEquatable<TValue>
        {
            var result = new HashSet<TValue>();
            foreach (var key in keys)
            {
                // UnionWith merges each key's value set, so repeated values across keys appear
                // once.
                result.UnionWith(dict.GetValuesForKey(key));
            }

            return new ReadOnlySetWrapper<TValue>(result);
        }

        public static IReadOnlySet<TValue> GetValuesForKey<TKey, TValue>(this MultiDictionary<TKey, TValue> dict, Maybe<TKey> key)
            where TKey : IEquatable<TKey>
            where TValue : IEquatable<TValue>
        {
            // A None key gives an empty set without touching the dictionary.
            return key.HasValue ? dict.GetValuesForKey(key.Value) : EmptyReadOnlySet<TValue>.Empty;
        }

        /// <summary>
        /// A missing key adds nothing.
        /// </summary>
        public static void Add<TKey, TValue>(this MultiDictionary<TKey, TValue> dict, Maybe<TKey> key, TValue value)
            where TKey : IEquatable<TKey>
            where TValue : IEquatable<TValue>
        {
            if (key.HasValue)
            {
                dict.Add(key.Value, value);
            }
        }

        public static IReadOnlySet<TDest> GetDistinctValuesForSourceKeys<TSource, TDest>(this IReadOnlyBidirectionalMap<TSource, TDest> map, IEnumerable<TSource> sources)
            where TSource : IEquatable<TSource>
            where TDest : IEquatable<TDest>
        {
            // The lazy sequence is materialized here, and the HashSet removes destinations shared
            // by several sources.
            return new ReadOnlySetWrapper<TDest>(new HashSet<TDest>(map.GetValuesForSourceKeys(sources)));
        }

        public static IEnumerable<TDest> GetValuesForSourceKeys<TSource, TDest>(this IReadOnlyBidirectionalMap<TSource, TDest> map, IEnumerable<TSource> sources)
            where TSource : IEquatable<TSource>
            where TDest : IEquatable<TDest>
        {
            // This is lazy and runs again on each enumeration; null sources contribute nothing.
            return sources.SelectMany(it => map.GetValuesForSourceWithNullCheck(it));
        }

        public static IEnumerable<TSource> GetValuesForDestinationKeys<TSource, TDest>(this IReadOnlyBidirectionalMap<TSource, TDest> map, IEnumerable<TDest> destinations)
            where TSource : IEquatable<TSource>
            where TDest : IEquatable<TDest>
        {
            return destinations.SelectMany(it => map.GetValuesForDestinationWithNullCheck(it));
        }

        public static IReadOnlySet<TDest> GetValuesForSource<TSource, TDest>(this IReadOnlyBidirectionalMap<TSource, TDest> map, Maybe<TSource> source)
            where TSource : IEquatable<TSource>
            where TDest : IEquatable<TDest>
        {
            // A None source gives an empty set instead of a map lookup.
            return source.HasValue ? map.GetValuesForSource(source.Value) : EmptyReadOnlySet<TDest>.Empty;
        }

        public static IReadOnlySet<TSource> GetValuesForDestination<TSource, TDest>(this IReadOnlyBidirectionalMap<TSource, TDest> map, Maybe<TDest> dest)
            where TSource : IEquatable<TSource>
            where TDest : IEquatable<TDest>
        {
            return dest.HasValue ? map.GetValuesForDestination(dest.Value) : EmptyReadOnlySet<TSource>.Empty;
        }
    }
}
