/*
 * Merges duplicate discovered endpoints. Each incoming endpoint is compared with the endpoints
 * already kept, and the first kept one that matches absorbs it through every merge object in
 * priority order. An endpoint with no match is kept as it is. Detectors and merge objects are
 * sorted once, in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValteMex.Logging;
using ValteMex.Orion.Discovery.Contract;
using ValteMex.Orion.Discovery.Contract.Deduplication;
using ValteMex.Orion.Discovery.Contract.Interfaces;
using ValteMex.Orion.Discovery.Framework.Interfaces;

namespace ValteMex.Orion.Discovery.Framework.Deduplication
{
    /// <summary>
    /// De-duplicates the endpoints of a discovery run. The detectors are asked in ascending
    /// priority and the first one that decides (true or false) gives the answer; when none
    /// decides the endpoints are different.
    /// </summary>
    public class DiscoveryProcessResultManager : IDiscoveryProcessResultManager
    {
        private static readonly Log log = new Log();

        private readonly List<IDuplicateDetector> detectors;
        private readonly List<IDuplicateMerge> mergeObjects;

        public DiscoveryProcessResultManager(IEnumerable<IDuplicateDetector> detectors, IEnumerable<IDuplicateMerge> mergeObjects)
        {
            if (detectors == null)
                throw new ArgumentNullException("detectors");
            if (mergeObjects == null)
                throw new ArgumentNullException("mergeObjects");

            // OrderBy is stable, so detectors of equal priority keep the order in which they were
            // passed.
            this.detectors = detectors.OrderBy(d => d.Priority).ToList();
            this.mergeObjects = mergeObjects.OrderBy(m => m.Priority).ToList();
        }

        public List<DiscoveredEndpoint> RemoveDuplicates(IEnumerable<DiscoveredEndpoint> endpoints)
        {
            var result = new List<DiscoveredEndpoint>();
            foreach (DiscoveredEndpoint endpoint in endpoints)
            {
                // Each endpoint is tested against the kept ones in the order they were kept, so n
                // endpoints cost up to n*(n-1)/2 tests; e.g. with A, B, C where C matches only A,
                // C is merged into A.
                DiscoveredEndpoint target = result.FirstOrDefault(kept => IsDuplicate(kept, endpoint));
                if (target == null)
                {
                    result.Add(endpoint);
                    continue;
                }

                // The duplicate is not added; only target stays in the result.
                foreach (IDuplicateMerge merge in mergeObjects)
                {
                    merge.Migrate(target, endpoint);
                }
            }
            return result;
        }

        private bool IsDuplicate(DiscoveredEndpoint target, DiscoveredEndpoint source)
        {
            foreach (IDuplicateDetector detector in detectors)
            {
                DuplicateTestResult test = detector.IsDuplicate(target, source);
                // A null result, or one without a value, means the detector abstains and the next
                // detector is asked.
                if (test != null && test.Result.HasValue)
                {
                    log.DebugFormat("{0} decided that {1} {2} a duplicate of {3}: {4}", detector.GetType().Name, source.ToText(),
                        test.Result.Value ? "is" : "is not", target.ToText(), test.Reason);
                    return test.Result.Value;
                }
            }
            return false;
        }
    }
}
