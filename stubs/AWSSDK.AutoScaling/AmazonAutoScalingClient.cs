// Stands in for Amazon.AutoScaling.AmazonAutoScalingClient of AWSSDK.AutoScaling (not served): sends
// DescribeAutoScalingInstances through AWSSDK.Core's service client (retries, SigV4 signing as "autoscaling", HTTP,
// error handling).
using Amazon.AutoScaling.Internal;
using Amazon.AutoScaling.Model;
using Amazon.Runtime;
using Amazon.Runtime.Internal;

namespace Amazon.AutoScaling
{
    public class AmazonAutoScalingClient : AmazonServiceClient, IAmazonAutoScaling
    {
        public AmazonAutoScalingClient(AWSCredentials credentials, AmazonAutoScalingConfig clientConfig)
            : base(credentials, clientConfig)
        {
        }

        protected override void CustomizeRuntimePipeline(RuntimePipeline pipeline)
        {
            pipeline.AddHandlerAfter<Marshaller>(new AmazonAutoScalingAuthSchemeHandler());
        }

        public virtual DescribeAutoScalingInstancesResponse DescribeAutoScalingInstances(DescribeAutoScalingInstancesRequest request)
        {
            var options = new InvokeOptions
            {
                RequestMarshaller = DescribeAutoScalingInstancesRequestMarshaller.Instance,
                ResponseUnmarshaller = DescribeAutoScalingInstancesResponseUnmarshaller.Instance
            };
            return Invoke<DescribeAutoScalingInstancesResponse>(request, options);
        }
    }
}
