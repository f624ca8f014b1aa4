/*
 * Flags two endpoints as duplicates when their IP addresses are equal. Only a match gives a firm
 * verdict; a missing or differing address returns Unknown, which leaves the decision to other
 * detectors.
 */
using ValteMex.Orion.Discovery.Contract;
using ValteMex.Orion.Discovery.Contract.Deduplication;
using ValteMex.Orion.Discovery.Contract.Interfaces;

namespace ValteMex.Orion.Core.DiscoveryPlugin.Deduplication
{
    internal class IpAddressDuplicateDetector : IDuplicateDetector
    {
        private int priority;

        public IpAddressDuplicateDetector(int priority)
        {
            this.priority = priority;
        }

        public DuplicateTestResult IsDuplicate(DiscoveredEndpoint target, DiscoveredEndpoint source)
        {
            var targetIPAddress = target.IPAddress;
            var sourceIPAddress = source.IPAddress;

            // A null address on either side cannot prove anything, so the result is Unknown.
            if (targetIPAddress == null || sourceIPAddress == null)
            {
                return DuplicateTestResult.Unknown;
            }

            if (targetIPAddress.Equals(sourceIPAddress))
            {
                return DuplicateTestResult.FoundDuplicate("Identical IP addresses");
            }

            // Different IPs return Unknown, not "not duplicate".
            return DuplicateTestResult.Unknown;
        }

        /// <summary>
        /// Fixed when the detector is constructed.
        /// </summary>
        public int Priority
        {
            get { return priority; }
        }
    }
}
