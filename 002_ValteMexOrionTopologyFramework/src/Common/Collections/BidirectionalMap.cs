/*
 * Holds a many-to-many relation as two MultiDictionaries, one keyed by source and one by
 * destination, and every add writes the pair into both. There is no removal, so the two sides only
 * grow together. Copies are made in one of two ways: by replaying pairs through
 * AddSourceToDestination, or by copying each inner MultiDictionary directly.
 */
using System;
using System.Collections.Generic;

namespace ValteMex.Orion.Topology.Framework.Common.Collections
{
    public sealed class BidirectionalMap<TSource, TDest> : IAppendOnlyBidirectionalMap<TSource, TDest>
        where TSource : IEquatable<TSource>
        where TDest : IEquatable<TDest>
    {
        private readonly MultiDictionary<TSource, TDest> srcToDst;
        private readonly MultiDictionary<TDest, TSource> dstToSrc;

        public BidirectionalMap() : this(new MultiDictionary<TSource, TDest>(),
                                         new MultiDictionary<TDest, TSource>())
        {
        }

        /// <summary>
        /// Only the pairs of the original are read, and each is re-added so that both directions
        /// are rebuilt. The copy functions are applied separately to every occurrence of a key or
        /// value.
        /// </summary>
        public BidirectionalMap(IReadOnlyBidirectionalMap<TSource, TDest> orig,
                                Func<TSource, TSource> srcCopy,
                                Func<TDest, TDest> destCopy) : this()
        {
            foreach (KeyValuePair<TSource, TDest> item in orig.EnumeratePairs())
            {
                this.AddSourceToDestination(srcCopy(item.Key), destCopy(item.Value));
            }
        }

        private BidirectionalMap(MultiDictionary<TSource, TDest> srcToDst,
                                 MultiDictionary<TDest, TSource> dstToSrc)
        {
            this.srcToDst = srcToDst;
            this.dstToSrc = dstToSrc;
        }

        public int GetSourceCount()
        {
            return srcToDst.Count;
        }

        public int GetDestinationCount()
        {
            return dstToSrc.Count;
        }

        /// <summary>
        /// Reports the values count of the source-side dictionary, whereas the two methods above
        /// report each direction's own Count.
        /// </summary>
        public int GetCount()
        {
            return srcToDst.GetValuesCount();
        }

        public BidirectionalMap<TSource, TDest> Copy(Func<TSource, TSource> srcCopy,
                                                     Func<TDest, TDest> destCopy)
        {
            // The copy functions are swapped for the reverse dictionary because its keys are
            // destinations and its values are sources.
            return new BidirectionalMap<TSource, TDest>(srcToDst.Copy(srcCopy, destCopy),
                                                        dstToSrc.Copy(destCopy, srcCopy));
        }

        public void AddSourceToDestination(TSource source, TDest destination)
        {
            srcToDst.Add(source, destination);
            dstToSrc.Add(destination, source);
        }

        public bool ContainsSource(TSource source)
        {
            return srcToDst.ContainsKey(source);
        }

        public bool ContainsDestination(TDest dest)
        {
            return dstToSrc.ContainsKey(dest);
        }

        public IReadOnlySet<TDest> GetValuesForSource(TSource source)
        {
            // An unknown source returns the shared EmptyReadOnlySet singleton, so callers can test
            // the result without a separate ContainsSource call.
            if (srcToDst.ContainsKey(source))
            {
                return srcToDst.GetValuesForKey(source);
            }

            return EmptyReadOnlySet<TDest>.Empty;
        }

        public IReadOnlySet<TSource> GetValuesForDestination(TDest dest)
        {
            if (dstToSrc.ContainsKey(dest))
            {
                return dstToSrc.GetValuesForKey(dest);
            }

            return EmptyReadOnlySet<TSource>.Empty;
        }

        public IEnumerable<KeyValuePair<TSource, TDest>> EnumeratePairs()
        {
            // Pairs are taken from the source side only; the destination side holds the same pairs
            // reversed.
            return srcToDst.EnumeratePairs();
        }

        public bool Any()
        {
            return srcToDst.Any();
        }

        public IReadOnlySet<TSource> GetSourceKeys()
        {
            return srcToDst.GetKeys();
        }

        public IReadOnlySet<TDest> GetDestinationKeys()
        {
            return dstToSrc.GetKeys();
        }

        public override string ToString()
        {
            return "From source: " + srcToDst.Count + " From dest: " + dstToSrc.Count;
        }
    }
}
