/*
 * Provides a single shared empty IReadOnlySet<T> per element type: Contains is always false, Count
 * is 0, and enumeration yields nothing.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace ValteMex.Orion.Topology.Framework.Common.Collections
{
    public sealed class EmptyReadOnlySet<T> : IReadOnlySet<T> where T : System.IEquatable<T>
    {
        public static readonly IReadOnlySet<T> Empty = new EmptyReadOnlySet<T>();

        /// <summary>
        /// The private constructor forces every caller to use the Empty instance.
        /// </summary>
        private EmptyReadOnlySet()
        {
        }

        public bool Contains(T item)
        {
            return false;
        }

        public int Count => 0;

        public IEnumerator<T> GetEnumerator()
        {
            return Enumerable.Empty<T>().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
