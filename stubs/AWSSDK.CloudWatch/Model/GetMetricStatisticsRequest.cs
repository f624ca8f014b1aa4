// Stands in for Amazon.CloudWatch.Model.GetMetricStatisticsRequest of AWSSDK.CloudWatch (not served).
using System;
using System.Collections.Generic;
using Amazon.Runtime;

namespace Amazon.CloudWatch.Model
{
    public class GetMetricStatisticsRequest : AmazonWebServiceRequest
    {
        public string Namespace { get; set; }

        public string MetricName { get; set; }

        public List<Dimension> Dimensions { get; set; } = new List<Dimension>();

        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }

        public int Period { get; set; }

        /// <summary>
        /// The SDK request also has ExtendedStatistics, which is absent here.
        /// </summary>
        public List<string> Statistics { get; set; } = new List<string>();

        public StandardUnit Unit { get; set; }
    }
}
