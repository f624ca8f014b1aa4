// Stands in for Amazon.CloudWatch.Model.GetMetricStatisticsResponse of AWSSDK.CloudWatch (not served).
using System.Collections.Generic;
using Amazon.Runtime;

namespace Amazon.CloudWatch.Model
{
    public class GetMetricStatisticsResponse : AmazonWebServiceResponse
    {
        public List<Datapoint> Datapoints { get; set; } = new List<Datapoint>();
    }
}
