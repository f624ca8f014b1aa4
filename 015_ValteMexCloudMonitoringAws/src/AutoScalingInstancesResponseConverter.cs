/*
 * Turns a Describe Auto Scaling Instances response into pairs of group name and instance ID; a
 * null response yields an empty sequence.
 */
using System.Collections.Generic;
using System.Linq;
using Amazon.AutoScaling.Model;
using ValteMex.VIM.Common.Models.CloudMonitoring;

namespace ValteMex.CloudMonitoring.Aws
{
    public class AutoScalingInstancesResponseConverter : IAutoScalingInstancesResponseConverter
    {
        public IEnumerable<AutoScalingInstanceResult> Convert(DescribeAutoScalingInstancesResponse response)
        {
            if (response == null)
            {
                return Enumerable.Empty<AutoScalingInstanceResult>();
            }

            // Select is deferred, so the mapping runs on enumeration and builds new result objects
            // each time.
            return response.AutoScalingInstances.Select(instance => new AutoScalingInstanceResult
            {
                AutoScalingGroupName = instance.AutoScalingGroupName,
                InstanceId = instance.InstanceId
            });
        }
    }
}
