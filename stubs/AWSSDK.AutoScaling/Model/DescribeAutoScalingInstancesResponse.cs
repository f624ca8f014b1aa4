// Stands in for Amazon.AutoScaling.Model.DescribeAutoScalingInstancesResponse of AWSSDK.AutoScaling (not served).
using System.Collections.Generic;
using Amazon.Runtime;

namespace Amazon.AutoScaling.Model
{
    public class DescribeAutoScalingInstancesResponse : AmazonWebServiceResponse
    {
        public List<AutoScalingInstanceDetails> AutoScalingInstances { get; set; } = new List<AutoScalingInstanceDetails>();

        public string NextToken { get; set; }
    }
}
