// Stands in for Amazon.AutoScaling.IAmazonAutoScaling of AWSSDK.AutoScaling (not served): the one operation called.
using System;
using Amazon.AutoScaling.Model;

namespace Amazon.AutoScaling
{
    public interface IAmazonAutoScaling : IDisposable
    {
        DescribeAutoScalingInstancesResponse DescribeAutoScalingInstances(DescribeAutoScalingInstancesRequest request);
    }
}
