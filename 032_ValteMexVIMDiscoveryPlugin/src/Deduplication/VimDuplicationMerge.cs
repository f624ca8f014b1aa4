/*
 * Merges a source endpoint's VMwareVSphereDeviceModel data into a target endpoint that is taken to
 * be the same machine. Migrate merges when the main IP addresses are equal. Otherwise it merges
 * only when IsCommonIpAddress finds an address shared between the two endpoints' IPAddress plus
 * IpAddressesValid lists. MergeFeatures then either attaches the source's feature object to a
 * target that has none, or fills an empty ParentVcenterIP on the target and unites the three
 * address lists. Within this class only the target is modified.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using ValteMex.VIM.Contract.Model;
using ValteMex.Logging;
using ValteMex.Orion.Discovery.Contract;
using ValteMex.Orion.Discovery.Contract.Interfaces;

namespace ValteMex.VIM.DiscoveryPlugin.Deduplication
{
    internal class VimDuplicationMerge : IDuplicateMerge
    {
        private static readonly Log log = new Log();
    
        public void Migrate(DiscoveredEndpoint target, DiscoveredEndpoint source)
        {
            // Null on either side makes the merge a no-op.
            if (source == null || target == null)
            {
                return;
            }

            if (!target.IPAddress.Equals(source.IPAddress))
            {
                // Without a common address both endpoints are left untouched.
                if (!IsCommonIpAddress(target, source))
                {
                    return;
                }
            }
            else
            {
                // Equal main addresses skip the wider address check and only log the reason.
                log.DebugFormat(
                    "Deduplication merge of {0} into {1} because of identical address.",
                    source.ToText(),
                    target.ToText());
            }

            MergeFeatures(target, source);
            MergeProtocols(target, source);
        }

        private bool IsCommonIpAddress(DiscoveredEndpoint targetEndpoint, DiscoveredEndpoint sourceEndpoint)
        {
            VMwareVSphereDeviceModel targetVm = targetEndpoint.GetFirstFeatureOfType<VMwareVSphereDeviceModel>();
            VMwareVSphereDeviceModel sourceVm = sourceEndpoint.GetFirstFeatureOfType<VMwareVSphereDeviceModel>();
            // Unlike the detector's address gathering, these lists are not filtered for null
            // entries.
            List<IPAddress> targetAddresses = new List<IPAddress>();
            List<IPAddress> sourceAddresses = new List<IPAddress>();
            targetAddresses.Add(targetEndpoint.IPAddress);
            sourceAddresses.Add(sourceEndpoint.IPAddress);
            if (targetVm != null)
            {
                targetAddresses.AddRange(targetVm.IpAddressesValid);
            }

            if (sourceVm != null)
            {
                sourceAddresses.AddRange(sourceVm.IpAddressesValid);
            }

            // A single shared address is enough; List.Contains relies on IPAddress.Equals, which
            // compares address values.
            bool common = sourceAddresses.Any(item => targetAddresses.Contains(item));

            // The address strings are built only when debug logging is on. Each list holds at
            // least the endpoint's own address, so Aggregate always has an element to start from.
            if (common && log.IsDebugEnabled)
            {
                log.DebugFormat(
                    "Deduplication merge of {0} into {1} because of at least one common address.",
                    sourceEndpoint.ToText(),
                    targetEndpoint.ToText());

                var sourceAddressesString = sourceAddresses.Select(item => item.ToString()).Aggregate((a, b) => a + ", " + b);
                var targetAddressesString = targetAddresses.Select(item => item.ToString()).Aggregate((a, b) => a + ", " + b);

                log.DebugFormat("Source addresses: {0}", sourceAddressesString);
                log.DebugFormat("Target addresses: {0}", targetAddressesString);
            }

            return common;
        }

        internal void MergeProtocols(DiscoveredEndpoint targetEndpoint, DiscoveredEndpoint sourceEndpoint)
        {
            return;
        }

        internal void MergeFeatures(DiscoveredEndpoint targetEndpoint, DiscoveredEndpoint sourceEndpoint)
        {
            VMwareVSphereDeviceModel targetVm = targetEndpoint.GetFirstFeatureOfType<VMwareVSphereDeviceModel>();
            VMwareVSphereDeviceModel sourceVm = sourceEndpoint.GetFirstFeatureOfType<VMwareVSphereDeviceModel>();
            // There is nothing to merge when the source has no feature.
            if (sourceVm == null)
            {
                return;
            }

            if (targetVm == null)
            {
                log.DebugFormat(
                    "VIM feature VMwareVSphereDevice from {0} will be copied into {1}.",
                    sourceEndpoint.ToText(),
                    targetEndpoint.ToText());
                // The source's own feature object is added, so both endpoints then refer to the
                // same instance.
                targetEndpoint.Features.Add(sourceVm);
                return;
            }

            // An existing ParentVcenterIP on the target is kept; only a null or empty value is
            // replaced, possibly by the source's own null or empty value.
            if (string.IsNullOrEmpty(targetVm.ParentVcenterIP))
            {
                log.DebugFormat(
                    "VMwareVSphereDevice.ParentVcenterIP from {0} will be copied into {1}.",
                    sourceEndpoint.ToText(),
                    targetEndpoint.ToText());
                targetVm.ParentVcenterIP = sourceVm.ParentVcenterIP;
            }

            log.DebugFormat(
                "VMwareVSphereDevice addresses from {0} will be copied into {1}.",
                sourceEndpoint.ToText(),
                targetEndpoint.ToText());

            // Each merged list puts source entries first, then target entries not already present;
            // for example, source {a, b} and target {b, c} give {a, b, c}. ToList takes the
            // snapshot before the Clear calls below, which would otherwise empty the deferred
            // sequences being read.
            IEnumerable<string> mergedIpAddresses = sourceVm.IpAddresses.Concat(targetVm.IpAddresses).Distinct().ToList();
            IEnumerable<IPAddress> mergedIpAddressesForConsole = sourceVm.IpAddressesForConsole.Concat(targetVm.IpAddressesForConsole).Distinct().ToList();
            IEnumerable<IPAddress> mergedIpAddressesValid = sourceVm.IpAddressesValid.Concat(targetVm.IpAddressesValid).Distinct().ToList();
            // The lists are cleared and refilled, so the target keeps its existing list objects.
            targetVm.IpAddresses.Clear();
            targetVm.IpAddressesForConsole.Clear();
            targetVm.IpAddressesValid.Clear();
            targetVm.IpAddresses.AddRange(mergedIpAddresses);
            targetVm.IpAddressesForConsole.AddRange(mergedIpAddressesForConsole);
            targetVm.IpAddressesValid.AddRange(mergedIpAddressesValid);
        }

        public int Priority => 1;
    }
}
