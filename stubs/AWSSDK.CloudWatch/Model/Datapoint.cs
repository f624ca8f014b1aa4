// Stands in for Amazon.CloudWatch.Model.Datapoint of AWSSDK.CloudWatch (not served): one aggregated metric sample.
using System;

namespace Amazon.CloudWatch.Model
{
    public class Datapoint
    {
        public double Average { get; set; }

        public double Maximum { get; set; }

        public double Minimum { get; set; }

        public double SampleCount { get; set; }

        public double Sum { get; set; }

        public DateTime Timestamp { get; set; }
    }
}
