/*
 * Decides whether two discovered endpoints are the same device by comparing their lists of fully
 * qualified domain names without regard to case. IsDuplicate first runs guard checks: missing
 * endpoints or lists give Unknown, null entries or empty lists give an undecided result, and
 * differing counts give false. Otherwise a case-insensitive union through the nested comparer
 * tests whether both lists hold the same names. Priority only exposes the value given to the
 * constructor.
 */
using System.Collections.Generic;
using System.Linq;
using ValteMex.Orion.Discovery.Contract;
using ValteMex.Orion.Discovery.Contract.Deduplication;
using ValteMex.Orion.Discovery.Contract.Interfaces;

namespace ValteMex.Orion.Core.DiscoveryPlugin.Deduplication
{
    /// <summary>
    /// Duplicate detector based on DNS name
    /// </summary>
    /// <remarks>
    /// Duplicate status is based on comparing target's FQDNs to source's FQDNs
    /// </remarks>
    internal class DNSDuplicateDetector: IDuplicateDetector
    {
        private class FQDNCaseInsensitiveComparer: IEqualityComparer<DiscoveredFQDN>
        {
            public bool Equals(DiscoveredFQDN x, DiscoveredFQDN y)
            {
                if (x != null && y != null && string.Compare(x.FQDN, y.FQDN, System.StringComparison.OrdinalIgnoreCase) == 0)
                    return true;

                return false;
            }

            /// <summary>
            /// Upper-casing before hashing gives names that differ only in case the same hash code,
            /// which Union relies on before it calls Equals.
            /// </summary>
            public int GetHashCode(DiscoveredFQDN obj)
            {
                if (obj != null)
                    return obj.FQDN.ToUpperInvariant().GetHashCode();

                return 0;
            }
        }

        private int priority;        
        
        public DNSDuplicateDetector(int priority)
        {
            this.priority = priority;
        }

        #region IDuplicateDetector Members

        public DuplicateTestResult IsDuplicate(DiscoveredEndpoint target, DiscoveredEndpoint source)
        {
            if (target == null || source == null)
                return DuplicateTestResult.Unknown;

            if (target.FQDNs == null || source.FQDNs == null)
                return DuplicateTestResult.Unknown;

            // Null entries give a result with no decision, plus a reason text, instead of Unknown.
            if (source.FQDNs.Contains(null) || target.FQDNs.Contains(null))
                return new DuplicateTestResult(null, "Compared FQDNs contain null");

            if (source.FQDNs.Count == 0 || target.FQDNs.Count == 0)
                return new DuplicateTestResult(null, "None FQDNs for comparsion");

            // Unequal counts alone decide "not a duplicate", so the union below only runs on lists
            // of equal length.
            if (source.FQDNs.Count != target.FQDNs.Count)
                return new DuplicateTestResult(false, "Count of compared FQDNs doesn't match");

            var comparer = new FQDNCaseInsensitiveComparer();

            // When both lists hold the same names, the union is no larger than either list; e.g.
            // target {a.com, B.com} and source {A.com, c.com} give a union of 3, not 2, so the
            // result is false.
            var unionCount = target.FQDNs.Union(source.FQDNs, comparer).Count();

            if (unionCount != target.FQDNs.Count || unionCount != source.FQDNs.Count)
                return new DuplicateTestResult(false, "FQDNs are not equal");

            return new DuplicateTestResult(true);

        }

        public int Priority
        {
            get { return priority; }
        }

        #endregion
    }
}
