/*
 * Keeps a strict one-to-one mapping between sources and destinations by holding two dictionaries
 * in step, one per direction. Every add goes through AddSourceToDestination, which rejects a pair
 * if either side is already stored, so both dictionaries always hold the same pairs. Lookups come
 * in three forms: throwing indexers, Maybe-returning TryGet methods, and null-tolerant add and
 * contains variants. GetCollisionPair reports which stored pair blocks a new one.
 */
using System;
using System.Collections.Generic;

namespace ValteMex.Orion.Topology.Framework.Common.Collections
{
    internal sealed class BidirectionalDictionary<TSource, TDest> where TSource : IEquatable<TSource>
                                                                  where TDest : IEquatable<TDest>
    {
        private readonly IDictionary<TSource, TDest> srcToDst = new Dictionary<TSource, TDest>();
        private readonly IDictionary<TDest, TSource> dstToSrc = new Dictionary<TDest, TSource>();

        public void AddSourceToDestination(TSource source, TDest destination)
        {
            // Both directions are checked before either dictionary is written. Without this,
            // srcToDst.Add could succeed and dstToSrc.Add could then throw, leaving half a pair
            // behind.
            if (ContainsSource(source) || ContainsDestination(destination))
            {
                throw new ArgumentException(
                    "Source or destination is already stored in this dictionary.");
            }

            srcToDst.Add(source, destination);
            dstToSrc.Add(destination, source);
        }

        public void AddDestinationToSource(TDest destination, TSource source)
        {
            AddSourceToDestination(source, destination);
        }

        public void AddSrcToDestWithNullCheck(TSource source, TDest dest)
        {
            // A pair with a null side is silently dropped instead of reaching Dictionary.Add,
            // which throws on a null key.
            if (source != null && dest != null)
            {
                AddSourceToDestination(source, dest);
            }
        }

        public void AddDestToSrcWithNullCheck(TDest dest, TSource source)
        {
            // Only the argument order differs; the pair is still stored through the
            // source-to-destination path.
            if (source != null && dest != null)
            {
                AddSourceToDestination(source, dest);
            }
        }

        public bool ContainsSource(TSource source)
        {
            return srcToDst.ContainsKey(source);
        }

        public bool ContainsDestination(TDest dest)
        {
            return dstToSrc.ContainsKey(dest);
        }

        public bool ContainsSourceOrDestination(TSource src, TDest dest)
        {
            // Each null argument is skipped rather than passed to ContainsKey, which would throw
            // on a null key.
            if (src != null && srcToDst.ContainsKey(src))
            {
                return true;
            }

            if (dest != null && dstToSrc.ContainsKey(dest))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the stored pair that conflicts with (src, dst). With (A,1) stored, asking for
        /// (A,2) or (B,1) returns (A,1), while asking for (A,1) returns None because that pair
        /// already exists. The source side is checked first.
        /// </summary>
        public Maybe<Tuple<TSource, TDest>> GetCollisionPair(TSource src, TDest dst)
        {
            if (src == null || dst == null)
            {
                return Maybe.None<Tuple<TSource, TDest>>();
            }

            if (srcToDst.ContainsKey(src))
            {
                if (!srcToDst[src].Equals(dst))
                {
                    return Maybe.Some<Tuple<TSource, TDest>>(Tuple.Create(src, srcToDst[src]));
                }
            }

            if (dstToSrc.ContainsKey(dst))
            {
                if (!dstToSrc[dst].Equals(src))
                {
                    return Maybe.Some<Tuple<TSource, TDest>>(Tuple.Create(dstToSrc[dst], dst));
                }
            }

            return Maybe.None<Tuple<TSource, TDest>>();
        }

        public Maybe<TDest> TryGetValueForSource(TSource source)
        {
            if (srcToDst.TryGetValue(source, out TDest dest))
            {
                return Maybe.Some(dest);
            }

            return Maybe.None<TDest>();
        }

        public Maybe<TDest> TryGetValueForSource(Maybe<TSource> source)
        {
            if (source.IsNone)
            {
                return Maybe.None<TDest>();
            }

            if (srcToDst.TryGetValue(source.Value, out TDest dest))
            {
                return Maybe.Some(dest);
            }

            return Maybe.None<TDest>();
        }

        public Maybe<TSource> TryGetValueForDestination(TDest dest)
        {
            if (dstToSrc.TryGetValue(dest, out TSource src))
            {
                return Maybe.Some(src);
            }

            return Maybe.None<TSource>();
        }

        public Maybe<TSource> TryGetValueForDestination(Maybe<TDest> dest)
        {
            if (dest.IsNone)
            {
                return Maybe.None<TSource>();
            }

            if (dstToSrc.TryGetValue(dest.Value, out TSource src))
            {
                return Maybe.Some(src);
            }

            return Maybe.None<TSource>();
        }

        public TDest GetValueForSource(TSource source)
        {
            // Throws KeyNotFoundException for an unknown source; use the TryGet variants when
            // absence is expected.
            return srcToDst[source];
        }

        public TSource GetValueForDestination(TDest dest)
        {
            return dstToSrc[dest];
        }

        public override string ToString()
        {
            // Reading one dictionary is enough because every add writes to both.
            return "Count: " + srcToDst.Count;
        }
    }
}
