// Stands in for Amazon.CloudWatch.AmazonCloudWatchClient of AWSSDK.CloudWatch (not served): sends GetMetricStatistics
// through AWSSDK.Core's service client (retries, SigV4 signing as "monitoring", HTTP, error handling).
using Amazon.CloudWatch.Internal;
using Amazon.CloudWatch.Model;
using Amazon.Runtime;
using Amazon.Runtime.Internal;

namespace Amazon.CloudWatch
{
    public class AmazonCloudWatchClient : AmazonServiceClient, IAmazonCloudWatch
    {
        public AmazonCloudWatchClient(AWSCredentials credentials, AmazonCloudWatchConfig clientConfig)
            : base(credentials, clientConfig)
        {
        }

        protected override void CustomizeRuntimePipeline(RuntimePipeline pipeline)
        {
            pipeline.AddHandlerAfter<Marshaller>(new AmazonCloudWatchAuthSchemeHandler());
        }

        /// <summary>
        /// Only GetMetricStatistics is offered here; the real client has the service's other
        /// operations too.
        /// </summary>
        public virtual GetMetricStatisticsResponse GetMetricStatistics(GetMetricStatisticsRequest request)
        {
            var options = new InvokeOptions
            {
                RequestMarshaller = GetMetricStatisticsRequestMarshaller.Instance,
                ResponseUnmarshaller = GetMetricStatisticsResponseUnmarshaller.Instance
            };
            return Invoke<GetMetricStatisticsResponse>(request, options);
        }
    }
}
