/*
 * Copies the given items into a private HashSet once, at construction, and exposes only read
 * access. Contains, Count and enumeration all go to that copy.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace ValteMex.Orion.Topology.Framework.Common.Collections
{
    public sealed class ImmutableHashSet<T> : IReadOnlySet<T> where T : System.IEquatable<T>
    {
        private readonly HashSet<T> set;

        /// <summary>
        /// This Empty is a private nested type, separate from EmptyReadOnlySet&lt;T&gt;.Empty, so
        /// the two are different objects.
        /// </summary>
        public static readonly IReadOnlySet<T> Empty = new EmptySet<T>();

        public ImmutableHashSet(IEnumerable<T> items)
        {
            // Items are enumerated once here. Duplicates collapse under T's equality, and later
            // changes to the source sequence are not seen.
            set = new HashSet<T>(items);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return set.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public bool Contains(T item)
        {
            return set.Contains(item);
        }

        public int Count => set.Count;

        private sealed class EmptySet<TInner> : IReadOnlySet<TInner> where TInner : System.IEquatable<TInner>
        {
            public IEnumerator<TInner> GetEnumerator()
            {
                return Enumerable.Empty<TInner>().GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }

            public bool Contains(TInner item)
            {
                return false;
            }

            public int Count => 0;
        }
    }
}
