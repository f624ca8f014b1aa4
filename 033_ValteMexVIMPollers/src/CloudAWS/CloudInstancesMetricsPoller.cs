/*
 * Polls CloudWatch metrics in the AWS/EC2 namespace for one EC2 instance and folds them into one
 * statistics record per timestamp. PollMetricsForOneEntity requests seven metrics in turn, each
 * with Average, Sum and Maximum. Each call's pivot action writes the data point into the matching
 * property of that timestamp's record. A metric that fails adds a CloudPollingError and the
 * remaining metrics still run, so a result can hold partial metrics together with errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValteMex.CloudMonitoring.Aws;
using ValteMex.Logging;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.VIM.Common.CloudMonitoring;
using ValteMex.VIM.Common.Models;
using ValteMex.VIM.Common.Models.CloudMonitoring;
using ValteMex.VIM.Common.Models.CloudMonitoring.Aws;
using ValteMex.VIM.Pollers.CloudAWS.Results;
using ValteMex.VIM.Pollers.CloudAWS.Settings;
using ValteMex.VIM.Pollers.CloudAWS.StateBoundaries;

namespace ValteMex.VIM.Pollers.CloudAWS
{
    internal class CloudInstancesMetricsPoller : CloudMetricsPoller<AwsCloudInstanceMetricsStatisticsResult>
    {
        private static readonly Log Logger = new Log();

        protected override string MetricNamespace => "AWS/EC2";

        public CloudInstancesMetricsPoller(IAmazonClientFactory amazonClientFactory) : base(amazonClientFactory)
        {

        }

        internal override PollingCloudMetricsResult<AwsCloudInstanceMetricsStatisticsResult> PollMetricsForOneEntity(string instanceId, IAwsMetricsClient client, TimeSpan aggregationPeriod, DateTime startTime)
        {
            Logger.DebugFormat("Polling AWS metrics of instance {0}. StartTime: {1:u}", instanceId, startTime);
            // Every metric is filtered on the InstanceId dimension, and
            // PollOneInstanceMetricAndPivot reads the id back from it for its error message.
            var dimensions = new[] { new AwsDimension { Name = "InstanceId", Value = instanceId } };
            var statistics = new[] { AwsMetricStatistics.Average, AwsMetricStatistics.Sum, AwsMetricStatistics.Maximum };

            // The SortedDictionary is keyed by timestamp, so Metrics come out in ascending time
            // order and all seven metrics write into one shared record per timestamp.
            var result = new SortedDictionary<DateTime, AwsCloudInstanceMetricsStatisticsResult>();
            var pollingErrors = new List<CloudPollingError>();
            PollOneInstanceMetricAndPivot(client, "CPUUtilization", dimensions, statistics, startTime, (dataPoint, pivotResult) => { pivotResult.CpuUtilization = dataPoint; }, result, pollingErrors);
            PollOneInstanceMetricAndPivot(client, "NetworkIn", dimensions, statistics, startTime, (dataPoint, pivotResult) => { pivotResult.NetworkIn = dataPoint; }, result, pollingErrors);
            PollOneInstanceMetricAndPivot(client, "NetworkOut", dimensions, statistics, startTime, (dataPoint, pivotResult) => { pivotResult.NetworkOut = dataPoint; }, result, pollingErrors);
            PollOneInstanceMetricAndPivot(client, "DiskReadOps", dimensions, statistics, startTime, (dataPoint, pivotResult) => { pivotResult.DiskReadOps = dataPoint; }, result, pollingErrors);
            PollOneInstanceMetricAndPivot(client, "DiskWriteOps", dimensions, statistics, startTime, (dataPoint, pivotResult) => { pivotResult.DiskWriteOps = dataPoint; }, result, pollingErrors);
            PollOneInstanceMetricAndPivot(client, "DiskReadBytes", dimensions, statistics, startTime, (dataPoint, pivotResult) => { pivotResult.DiskReadBytes = dataPoint; }, result, pollingErrors);
            PollOneInstanceMetricAndPivot(client, "DiskWriteBytes", dimensions, statistics, startTime, (dataPoint, pivotResult) => { pivotResult.DiskWriteBytes = dataPoint; }, result, pollingErrors);

            return new PollingCloudMetricsResult<AwsCloudInstanceMetricsStatisticsResult>
            {
                Metrics = result.Values,
                PollingErrors = pollingErrors
            };
        }

        private void PollOneInstanceMetricAndPivot(IAwsMetricsClient client, string metricName, IEnumerable<AwsDimension> dimensions, IEnumerable<AwsMetricStatistics> statistics, DateTime startTime, Action<DataPoint, AwsCloudInstanceMetricsStatisticsResult> pivotAction, IDictionary<DateTime, AwsCloudInstanceMetricsStatisticsResult> result, IList<CloudPollingError> pollingErrors)
        {
            // A null return signals that polling this metric failed. An empty series is not null,
            // so it goes down the pivot branch and is not treated as an error.
            var results = PollSingleMetric(client, metricName, dimensions, statistics, startTime);
            if (results != null)
            {
                // The pivot action sets one property on the record for each data point's
                // timestamp, and the final argument is a callback that does nothing.
                PivotOneDataPointMetric(results, pivotAction, result, p => { });
            }
            else
            {
                // The message uses [Unknown] when no InstanceId dimension is present.
                var instanceId = dimensions.FirstOrDefault(dimension => dimension.Name == "InstanceId")?.Value;
                var messageTemplate = $"Cloud AWS Polling Job error for instance {instanceId ?? "[Unknown]"} - error while polling metric {metricName}";
                Logger.Error(messageTemplate);

                var pollingError = new CloudPollingError
                {
                    Code = CloudErrorCode.CloudInstancePollingError,
                    Message = messageTemplate
                };

                // The error is added to the shared list instead of being thrown, and the caller
                // goes on to the next metric.
                pollingErrors.Add(pollingError);
            }
        }
    }
}
