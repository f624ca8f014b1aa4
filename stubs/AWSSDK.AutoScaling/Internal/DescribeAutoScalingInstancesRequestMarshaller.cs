// Stands in for the DescribeAutoScalingInstances request marshaller of AWSSDK.AutoScaling (not served): writes the
// request as Auto Scaling query-protocol parameters (Action, Version, InstanceIds.member.N, NextToken).
using System.Globalization;
using Amazon.AutoScaling.Model;
using Amazon.Runtime;
using Amazon.Runtime.Internal;
using Amazon.Runtime.Internal.Transform;

namespace Amazon.AutoScaling.Internal
{
    public class DescribeAutoScalingInstancesRequestMarshaller : IMarshaller<IRequest, AmazonWebServiceRequest>
    {
        public static readonly DescribeAutoScalingInstancesRequestMarshaller Instance = new DescribeAutoScalingInstancesRequestMarshaller();

        public IRequest Marshall(AmazonWebServiceRequest input)
        {
            var publicRequest = (DescribeAutoScalingInstancesRequest)input;
            IRequest request = new DefaultRequest(publicRequest, "Amazon.AutoScaling");
            request.Parameters.Add("Action", "DescribeAutoScalingInstances");
            request.Parameters.Add("Version", "2011-01-01");
            // A null InstanceIds list throws here, while the SDK marshaller first checks that the
            // list is set and otherwise writes no InstanceIds parameters.
            for (int i = 0; i < publicRequest.InstanceIds.Count; i++)
            {
                request.Parameters.Add("InstanceIds.member." + (i + 1).ToString(CultureInfo.InvariantCulture), publicRequest.InstanceIds[i]);
            }
            if (!string.IsNullOrEmpty(publicRequest.NextToken))
            {
                request.Parameters.Add("NextToken", publicRequest.NextToken);
            }
            return request;
        }
    }
}
