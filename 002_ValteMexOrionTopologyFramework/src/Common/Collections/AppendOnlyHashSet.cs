/*
 * Wraps a HashSet so items can be added and queried but never removed.
 */
using System.Collections;
using System.Collections.Generic;

namespace ValteMex.Orion.Topology.Framework.Common.Collections
{
    public sealed class AppendOnlyHashSet<TItem> : IAppendOnlyHashSet<TItem>
        where TItem : System.IEquatable<TItem>
    {
        private readonly HashSet<TItem> items = new HashSet<TItem>();

        public void Add(TItem item)
        {
            // A duplicate is ignored without an error because HashSet.Add just returns false. The
            // AddRange extension depends on this when it compares Count before and after.
            items.Add(item);
        }

        public IEnumerator<TItem> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public bool Contains(TItem item)
        {
            return items.Contains(item);
        }

        public int Count => items.Count;

        public override string ToString()
        {
            return "Items: " + items.Count;
        }
    }
}
