/*
 * Decides whether two discovered endpoints are the same device by comparing the SysName of their
 * SNMP node details. IsDuplicate returns Unknown when either endpoint is null. It returns a result
 * with no verdict and a reason when either endpoint lacks the SNMP feature or a SysName, and a
 * true or false verdict otherwise. Priority returns the value given to the constructor.
 */
using System;
using ValteMex.Orion.Core.DiscoveryPlugin.Features;
using ValteMex.Orion.Discovery.Contract;
using ValteMex.Orion.Discovery.Contract.Deduplication;
using ValteMex.Orion.Discovery.Contract.Interfaces;

namespace ValteMex.Orion.Core.DiscoveryPlugin.Deduplication
{
    class SysNameDuplicateDetector : IDuplicateDetector
    {
        private int priority;

        public SysNameDuplicateDetector(int priority)
        {
            this.priority = priority;
        }

        public DuplicateTestResult IsDuplicate(DiscoveredEndpoint target, DiscoveredEndpoint source)
        {
            if ((target == null) || (source == null))
            {
                return DuplicateTestResult.Unknown;
            }

            DiscoveredSnmpNodeDetails thisSnmp = source.GetFirstFeatureOfType<DiscoveredSnmpNodeDetails>();
            DiscoveredSnmpNodeDetails targetSnmp = target.GetFirstFeatureOfType<DiscoveredSnmpNodeDetails>();

            // A null verdict with a reason means the check could not decide, which is different
            // from a false verdict.
            if( thisSnmp == null || targetSnmp == null)
            {
                return new DuplicateTestResult(null, "Compared node doesn't contain SNMP feature");
            }

            if(!string.IsNullOrEmpty(thisSnmp.Node.SysName) && !string.IsNullOrEmpty(targetSnmp.Node.SysName))
            {
                // The comparison is ordinal and ignores case, so "Core-SW1" and "core-sw1" match;
                // no trimming or culture rules apply.
                bool equal = targetSnmp.Node.SysName.Equals(thisSnmp.Node.SysName, StringComparison.OrdinalIgnoreCase);
                if(!equal)
                {
                    return new DuplicateTestResult(equal, "Compared SysNames are not equal");
                }
                return new DuplicateTestResult(equal);
            }
            return new DuplicateTestResult(null, "Compared SysName is not present");
        }

        public int Priority
        {
            get { return priority; }
        }
    }
}
