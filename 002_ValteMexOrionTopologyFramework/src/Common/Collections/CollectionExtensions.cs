using System;
using System.Collections.Generic;
using System.Linq;

namespace ValteMex.Orion.Topology.Framework.Common.Collections
{
    public static class CollectionExtensions
    {
        /// <summary>
        /// Uses Count rather than enumerating, so it costs nothing extra to call.
        /// </summary>
        public static bool AnyItems<T>(this ICountable<T> items)
        {
            return items.Count > 0;
        }

        public static bool AnyItems<T>(this IEnumerable<T> items)
        {
            // Uses the count when the sequence provides one and enumerates only as a fallback,
            // where the first element ends the scan.
            if (items is ICountable<T> countable)
            {
                return countable.Count > 0;
            }
            return items.Any();
        }

        public static int CountEx<T>(this IEnumerable<T> items)
        {
            // Tests the non-generic ICountable, unlike AnyItems, which tests ICountable<T>.
            if (items is ICountable countable)
            {
                return countable.Count;
            }
            return items.Count();
        }

        /// <summary>
        /// Capacity is only a size hint; a sequence longer than it still gets added in full.
        /// </summary>
        public static List<T> ToList<T>(this IEnumerable<T> items, int capacity)
        {
            List<T> result = new List<T>(capacity);
            result.AddRange(items);
            return result;
        }

        public static IReadOnlySet<TDest> GetValuesForSourceWithNullCheck<TSource, TDest>(
            this IReadOnlyBidirectionalMap<TSource, TDest> map, TSource source)
            where TSource : IEquatable<TSource>
            where TDest : IEquatable<TDest>
        {
            // A null source gives the empty set instead of going to the map.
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
            if (source != null && dest != null)
            {
                map.AddSourceToDestination(source, dest);
            }
        }
    }
}
