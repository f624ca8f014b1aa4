using System;
using System.Collections.Generic;

namespace ValteMex.Orion.Topology.Framework
{
    public static class CollectionExtension
    {
        /// <summary>
        /// Null items are skipped without notice rather than stored.
        /// </summary>
        public static void AddWithNullCheck<T>(this List<T> list, T item) where T : class
        {
            if (item != null)
            {
                list.Add(item);
            }
        }

        public static void ForEachItem<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (var item in items)
            {
                action(item);
            }
        }

        /// <summary>
        /// A missing key and a key stored with a null value both give null and cannot be told
        /// apart.
        /// </summary>
        public static TValue GetValueOrNull<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key) where TValue : class
        {
            TValue value;
            return dict.TryGetValue(key, out value) ? value : null;
        }
    }
}
