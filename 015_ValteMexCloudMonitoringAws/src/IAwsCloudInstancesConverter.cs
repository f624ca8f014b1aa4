/*
 * Maps an EC2 describe-instances response to AwsVirtualMachine objects, taking the region name as
 * well.
 */
using System.Collections.Generic;

using Amazon.EC2.Model;

namespace ValteMex.CloudMonitoring.Aws
{
    internal interface IAwsCloudInstancesConverter
    {
        IEnumerable<AwsVirtualMachine> ConvertToAwsVirtualMachines(DescribeInstancesResponse response, string regionName);
    }
}
