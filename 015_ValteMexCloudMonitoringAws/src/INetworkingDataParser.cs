/*
 * Extracts elastic, private and public IP addresses and MAC addresses from EC2 SDK responses and
 * instances into flat sequences.
 */
using System.Collections.Generic;

using Amazon.EC2.Model;

namespace ValteMex.CloudMonitoring.Aws
{
    internal interface INetworkingDataParser
    {
        IEnumerable<AwsIpAddress> ParseElasticAddresses(DescribeAddressesResponse response);

        IEnumerable<AwsIpAddress> ParsePrivateAndPublicIpAddresses(Instance instance);

        IEnumerable<string> ParseMacAddresses(Instance instance);
    }
}
