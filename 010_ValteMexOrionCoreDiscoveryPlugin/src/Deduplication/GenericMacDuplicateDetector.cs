/*
 * Flags two discovered endpoints as duplicates when their MAC-list features of type T hold the
 * same MACs. IsDuplicate answers Unknown whenever either endpoint lacks the feature or has a null
 * or empty list, and otherwise defers to Compare. It never reports a definite non-duplicate, only
 * a match or Unknown. Priority is fixed at construction.
 */
using System;
using System.Linq;
using ValteMex.Orion.Discovery.Contract;
using ValteMex.Orion.Discovery.Contract.Deduplication;
using ValteMex.Orion.Discovery.Contract.Features;
using ValteMex.Orion.Discovery.Contract.Interfaces;

namespace ValteMex.Orion.Core.DiscoveryPlugin.Deduplication
{
    public class GenericMacDuplicateDetector<T> : IDuplicateDetector where T : DiscoveredFeatureBase, IMacProvider
    {
        private int priority;

        public int Priority { get { return this.priority; } }

        public GenericMacDuplicateDetector(int priority)
        {
            this.priority = priority;
        }

        public DuplicateTestResult IsDuplicate(DiscoveredEndpoint target, DiscoveredEndpoint source)
        {
            if (target == null) 
                throw new ArgumentNullException("target");
            if (source == null) 
                throw new ArgumentNullException("source");

            var targetMacList = target.GetFirstFeatureOfType<T>();
            var sourceMacList = source.GetFirstFeatureOfType<T>();

            if (targetMacList == null || sourceMacList == null)
            {
                return DuplicateTestResult.Unknown;
            }

            if (targetMacList.MacList == null || sourceMacList.MacList == null)
            {
                return DuplicateTestResult.Unknown;
            }

            if (targetMacList.MacList.Count == 0 || sourceMacList.MacList.Count == 0)
            {
                return DuplicateTestResult.Unknown;
            }

            if (Compare(targetMacList, sourceMacList))
            {
                return DuplicateTestResult.FoundDuplicate("MAC list match");
            }
            return DuplicateTestResult.Unknown;
        }

        internal bool Compare(T macListA, T macListB)
        {
            // Compare dereferences MacList without null checks, so callers must pass features with
            // non-null lists, as IsDuplicate ensures.
            if (macListA == null) 
                throw new ArgumentNullException("macListA");
            if (macListB == null) 
                throw new ArgumentNullException("macListB");

            // Lists match when they have equal counts and every MAC of A appears in B, regardless
            // of order; for example, [x, y] and [y, x] match, while [x, y] and [x] fail the count
            // check.
            if (macListA.MacList.Count != macListB.MacList.Count)
            {
                return false;
            }
            if (macListA.MacList.Any(mac => !macListB.MacList.Contains(mac)))
            {
                return false;
            }
            return true;
        }
    }
}
