/*
 * Decides in two stages whether two discovered endpoints describe the same machine. IsDuplicate
 * first tries IsDuplicateVCenter, which compares the VCenterInfo of two VMwareVSphereDeviceModel
 * features whose IsESX is false, and keeps that answer only when it confirms a duplicate.
 * Otherwise IsDuplicateInternal compares every known address of both endpoints, meaning the main
 * IPAddress plus IpAddressesValid. On the first shared address it uses IsConsole to choose the
 * answer. Neither stage changes the endpoints.
 */
using System;
using System.Net;
using System.Linq;
using System.Collections.Generic;
using ValteMex.VIM.Contract.Model;
using ValteMex.Orion.Discovery.Contract;
using ValteMex.Orion.Discovery.Contract.Deduplication;
using ValteMex.Orion.Discovery.Contract.Features;
using ValteMex.Orion.Discovery.Contract.Interfaces;

namespace ValteMex.VIM.DiscoveryPlugin.Deduplication
{
    internal class VimDuplicateDetector : IDuplicateDetector
    {
        /// <summary>
        /// Number of VCenterInfo properties that must be set on both sides and agree before a match
        /// counts; with four candidate properties, at most one may be missing.
        /// </summary>
        private const int VCenterMinValidProperties = 3;

        public DuplicateTestResult IsDuplicate(DiscoveredEndpoint target, DiscoveredEndpoint source)
        {
            // Null on either side is not an error; the answer is simply Unknown.
            if (target == null || source == null)
            {
                return DuplicateTestResult.Unknown;
            }

            DuplicateTestResult testResult = this.IsDuplicateVCenter(target, source);
            // Only a result whose Result is true short-circuits; any other answer from the vCenter
            // comparison is dropped, and the address comparison decides instead.
            if (testResult.Result.HasValue && testResult.Result.Value)
            {
                return testResult;
            }

            return this.IsDuplicateInternal(target, source);
        }

        private DuplicateTestResult IsDuplicateVCenter(DiscoveredEndpoint target, DiscoveredEndpoint source)
        {
            VMwareVSphereDeviceModel sourceVmWareVsphereDevice = source.GetFirstFeatureOfType<VMwareVSphereDeviceModel>();
            VMwareVSphereDeviceModel targetVmWareVsphereDevice = target.GetFirstFeatureOfType<VMwareVSphereDeviceModel>();
            // The is false patterns admit only features whose IsESX is exactly false on both
            // sides.
            if (sourceVmWareVsphereDevice != null &&
                targetVmWareVsphereDevice != null &&
                sourceVmWareVsphereDevice.IsESX is false &&
                targetVmWareVsphereDevice.IsESX is false &&
                sourceVmWareVsphereDevice.VCenterInfo != null &&
                targetVmWareVsphereDevice.VCenterInfo != null)
            {
                VMwareVCenterInfo source1 = sourceVmWareVsphereDevice.VCenterInfo;
                VMwareVCenterInfo target1 = targetVmWareVsphereDevice.VCenterInfo;

                // The checks run in the order Uuid, InstanceName, ApiUrl, WebServicesUrl, and each
                // counts only when both sides have a value. After the first mismatch, later
                // properties are neither compared nor counted. Example: a matching Uuid, an
                // InstanceName missing on one side, and matching ApiUrl and WebServicesUrl give
                // count 3 and a duplicate. A matching Uuid and InstanceName with both URLs empty
                // give count 2 and Unknown.
                int validPropertyCount = 0;
                bool propertiesMatched = true;

                // Guid.Empty counts as no value, so an unset Uuid neither matches nor mismatches.
                if (!source1.Uuid.Equals(Guid.Empty) && !target1.Uuid.Equals(Guid.Empty))
                {
                    validPropertyCount++;
                    propertiesMatched = source1.Uuid.Equals(target1.Uuid);
                }

                if (propertiesMatched && !string.IsNullOrEmpty(source1.InstanceName) && !string.IsNullOrEmpty(target1.InstanceName))
                {
                    validPropertyCount++;
                    // InstanceName and both URLs compare ordinally and case-insensitively, while
                    // Uuid uses exact equality.
                    propertiesMatched = source1.InstanceName.Equals(target1.InstanceName, StringComparison.OrdinalIgnoreCase);
                }

                if (propertiesMatched && !string.IsNullOrEmpty(source1.ApiUrl) && !string.IsNullOrEmpty(target1.ApiUrl))
                {
                    validPropertyCount++;
                    propertiesMatched = source1.ApiUrl.Equals(target1.ApiUrl, StringComparison.OrdinalIgnoreCase);
                }

                if (propertiesMatched && !string.IsNullOrEmpty(source1.WebServicesUrl) && !string.IsNullOrEmpty(target1.WebServicesUrl))
                {
                    validPropertyCount++;
                    propertiesMatched = source1.WebServicesUrl.Equals(target1.WebServicesUrl, StringComparison.OrdinalIgnoreCase);
                }

                // A mismatch gives a non-duplicate whatever the count; agreement on fewer than
                // three properties falls through to Unknown.
                if (validPropertyCount >= VCenterMinValidProperties && propertiesMatched)
                {
                    return DuplicateTestResult.FoundDuplicate("Source and target endpoint match in all valid properties.");
                }
                else if (!propertiesMatched)
                {
                    return DuplicateTestResult.FoundNotDuplicate("Non-matching properties found.");
                }
            }

            return DuplicateTestResult.Unknown;
        }

        private DuplicateTestResult IsDuplicateInternal(DiscoveredEndpoint target, DiscoveredEndpoint source)
        {
            // Each list holds the endpoint's own IPAddress plus, when it has the feature,
            // IpAddressesValid, with nulls removed.
            var sourceAddresses = GetAllKnownAddresses(source);
            var targetAddresses = GetAllKnownAddresses(target);

            foreach (var s in sourceAddresses)
            {
                foreach (var t in targetAddresses)
                {
                    // Only the first common address is acted on, in source order and then target
                    // order, because every branch below returns.
                    if (s.Equals(t))
                    {
                        // ignore targets which are ESX consoles for sources which are discovered as machines 
                        if (IsConsole(target))
                        {
                            // A console target is checked first, so when both endpoints are
                            // consoles the answer is a duplicate.
                            return DuplicateTestResult.FoundDuplicate(
                                $"Source endpoint {source.ToText()} duplicates target endpoint {target.ToText()}." +
                                $"They have common IP address {s}. " +
                                $"Target endpoint is ESX console.");
                        }

                        if (IsConsole(source))
                        {
                            // A console source matched against a non-console target is reported as
                            // not a duplicate, without a message.
                            return DuplicateTestResult.FoundNotDuplicate();
                        }

                        return DuplicateTestResult.FoundDuplicate(
                            $"Source endpoint {source.ToText()} duplicates target endpoint {target.ToText()}." +
                            $"They have common IP address {s}. ");
                    }
                }
            }

            // No shared address gives Unknown rather than a non-duplicate.
            return DuplicateTestResult.Unknown;
        }

        private static bool IsConsole(DiscoveredEndpoint host)
        {
            // An endpoint counts as a console only when its own IPAddress appears in its feature's
            // IpAddressesForConsole; without the feature it never does.
            var esxHost = host.GetFirstFeatureOfType<VMwareVSphereDeviceModel>();
            if (esxHost == null)
            {
                return false;
            }

            return esxHost.IpAddressesForConsole.Any(item => item.Equals(host.IPAddress));
        }

        private static List<IPAddress> GetAllKnownAddresses(DiscoveredEndpoint endpoint)
        {
            var addresses = new List<IPAddress>();
            addresses.Add(endpoint.IPAddress);

            VMwareVSphereDeviceModel vSphere = endpoint.GetFirstFeatureOfType<VMwareVSphereDeviceModel>();
            if (vSphere != null)
            {
                addresses.AddRange(vSphere.IpAddressesValid);
            }

            // Nulls are dropped, so an endpoint with a null IPAddress and no feature yields an
            // empty list and matches nothing.
            return addresses.Where(item => item != null).ToList();
        }

        public int Priority => 1;
    }
}
