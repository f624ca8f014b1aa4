/*
 * Flattens EC2 SDK objects into AwsIpAddress records and MAC strings, skipping null entries and
 * blank addresses throughout. Elastic addresses come from a describe-addresses response; private
 * and public addresses come from one instance, with the private ones read from its network
 * interfaces and falling back to the instance's own private address field. The combined private
 * and public result is a materialised list, while the elastic and MAC results are deferred LINQ
 * sequences.
 */
using System.Collections.Generic;
using System.Linq;

using Amazon.EC2.Model;

namespace ValteMex.CloudMonitoring.Aws
{
    internal class NetworkingDataParser : INetworkingDataParser
    {
        public IEnumerable<AwsIpAddress> ParseElasticAddresses(DescribeAddressesResponse response)
        {
            // A missing response or address list gives an empty sequence rather than null, so
            // callers can enumerate the result without checking it.
            if (response == null || response.Addresses == null)
            {
                return Enumerable.Empty<AwsIpAddress>();
            }

            // Deferred: the filter and the mapping run when the caller enumerates, and entries
            // that are null or have a blank public IP are dropped then.
            return response
                .Addresses
                .Where(IsValidElasticIp)
                .Select(ConvertElasticIpAddress);
        }

        /// <summary>
        /// Copies the public IP and the instance id, and marks the record Elastic.
        /// </summary>
        private static AwsIpAddress ConvertElasticIpAddress(Address address)
        {
            return new AwsIpAddress
            {
                Address = address.PublicIp,
                InstanceId = address.InstanceId,
                Type = AwsIpAddressType.Elastic
            };
        }

        public IEnumerable<AwsIpAddress> ParsePrivateAndPublicIpAddresses(Instance instance)
        {
            if (instance == null)
            {
                return Enumerable.Empty<AwsIpAddress>();
            }

            // Private addresses come first and the public one last, so an instance with two
            // private IPs and a public IP yields three entries in that order.
            var ipAddresses = new List<AwsIpAddress>();
            ipAddresses.AddRange(ParsePrivateIpAddresses(instance));
            ipAddresses.AddRange(ParsePublicIpAddresses(instance));

            return ipAddresses;
        }

        private static IEnumerable<AwsIpAddress> ParsePrivateIpAddresses(Instance instance)
        {
            // Interfaces are preferred; the instance-level PrivateIpAddress is used only when the
            // interface list is null or yields no valid address.
            if (instance.NetworkInterfaces != null)
            {
                // ToList evaluates the query once, so Any does not run it a second time and the
                // list it checked is the one returned.
                List<AwsIpAddress> addressesFromInterfaces = ParsePrivateIpAddressesFromInterfaces(instance).ToList();
                if (addressesFromInterfaces.Any())
                {
                    return addressesFromInterfaces;
                }
            }

            return ParsePrivateIpAddressFromInstance(instance);
        }

        private static IEnumerable<AwsIpAddress> ParsePrivateIpAddressFromInstance(Instance instance)
        {
            if (!IsValidIp(instance.PrivateIpAddress))
            {
                return Enumerable.Empty<AwsIpAddress>();
            }

            return new[]
            {
                new AwsIpAddress
                {
                    Address = instance.PrivateIpAddress,
                    InstanceId = instance.InstanceId,
                    Type = AwsIpAddressType.PrimaryPrivate
                }
            };
        }

        private static IEnumerable<AwsIpAddress> ParsePrivateIpAddressesFromInterfaces(Instance instance)
        {
            // Null interfaces and interfaces without a private address list are skipped before all
            // of their addresses are flattened into one sequence.
            IEnumerable<InstancePrivateIpAddress> privateIpAddresses = instance.NetworkInterfaces
                .Where(networkInterface => networkInterface != null && networkInterface.PrivateIpAddresses != null)
                .SelectMany(networkInterface => networkInterface.PrivateIpAddresses);

            return privateIpAddresses
                .Where(IsValidPrivateIp)
                .Select(privateIpAddress => ConvertPrivateIpAddress(instance.InstanceId, privateIpAddress));
        }

        /// <summary>
        /// A null Primary flag counts as false, so an address without the flag is classed
        /// SecondaryPrivate.
        /// </summary>
        private static AwsIpAddress ConvertPrivateIpAddress(string instanceId, InstancePrivateIpAddress ipAddress)
        {
            return new AwsIpAddress
            {
                Address = ipAddress.PrivateIpAddress,
                InstanceId = instanceId,
                Type = ipAddress.Primary.GetValueOrDefault() ? AwsIpAddressType.PrimaryPrivate : AwsIpAddressType.SecondaryPrivate
            };
        }

        private static IEnumerable<AwsIpAddress> ParsePublicIpAddresses(Instance instance)
        {
            if (!IsValidIp(instance.PublicIpAddress))
            {
                return Enumerable.Empty<AwsIpAddress>();
            }

            return new[]
            {
                new AwsIpAddress
                {
                    Address = instance.PublicIpAddress,
                    InstanceId = instance.InstanceId,
                    Type = AwsIpAddressType.Public
                }
            };
        }

        private static bool IsValidPrivateIp(InstancePrivateIpAddress ipAddress)
        {
            return ipAddress != null && IsValidIp(ipAddress.PrivateIpAddress);
        }

        private static bool IsValidElasticIp(Address ipAddress)
        {
            return ipAddress != null && IsValidIp(ipAddress.PublicIp);
        }

        /// <summary>
        /// Only null, empty or whitespace-only text counts as invalid; the format of the address is
        /// not checked.
        /// </summary>
        private static bool IsValidIp(string ipAddress)
        {
            return !string.IsNullOrWhiteSpace(ipAddress);
        }

        public IEnumerable<string> ParseMacAddresses(Instance instance)
        {
            if (instance == null || instance.NetworkInterfaces == null)
            {
                return Enumerable.Empty<string>();
            }

            // Interfaces that are null or have a blank MAC are skipped; repeated MAC values are
            // kept as they are.
            return instance.NetworkInterfaces
                .Where(networkInterface => networkInterface != null && !string.IsNullOrWhiteSpace(networkInterface.MacAddress))
                .Select(networkInterface => networkInterface.MacAddress);
        }
    }
}
