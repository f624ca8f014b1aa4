/*
 * Maps an SDK auto scaling instances response to the shared AutoScalingInstanceResult model.
 */
using System.Collections.Generic;

using Amazon.AutoScaling.Model;

using ValteMex.VIM.Common.Models.CloudMonitoring;

namespace ValteMex.CloudMonitoring.Aws
{
    public interface IAutoScalingInstancesResponseConverter
    {
        IEnumerable<AutoScalingInstanceResult> Convert(DescribeAutoScalingInstancesResponse response);
    }
}
