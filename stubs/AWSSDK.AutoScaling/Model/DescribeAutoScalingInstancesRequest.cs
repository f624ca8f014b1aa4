// Stands in for Amazon.AutoScaling.Model.DescribeAutoScalingInstancesRequest of AWSSDK.AutoScaling (not served); no ids
// asks for every instance the service manages in the region.
using System.Collections.Generic;
using Amazon.Runtime;

namespace Amazon.AutoScaling.Model
{
    public class DescribeAutoScalingInstancesRequest : AmazonWebServiceRequest
    {
        public List<string> InstanceIds { get; set; } = new List<string>();

        public string NextToken { get; set; }
    }
}
