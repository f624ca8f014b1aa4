/*
 * Polls volume metrics from the AWS/EBS namespace, one volume at a time, on top of the shared
 * CloudMetricsPoller loop. For each volume it sends one statistics request per metric and pivots
 * each response into a shared, time-sorted set of rows, so each row holds all metrics for one
 * timestamp. A failed request leaves that metric's fields unset and adds a CloudPollingError,
 * while the remaining metrics are still polled. The start time is the base look-back passed
 * through a five-minute round-down strategy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValteMex.CloudMonitoring.Aws;
using ValteMex.Logging;
using ValteMex.VIM.Common.CloudMonitoring;
using ValteMex.VIM.Common.Models.CloudMonitoring;
using ValteMex.VIM.Common.Models.CloudMonitoring.Aws;
using ValteMex.VIM.Pollers.CloudAWS.Results;

namespace ValteMex.VIM.Pollers.CloudAWS
{
    class CloudVolumesMetricsPoller : CloudMetricsPoller<AwsCloudVolumeMetricDatapointStatisticsResult>
    {
        private static readonly Log Logger = new Log();

        /// <summary>
        /// Applies a five-minute round-down to the default start: an end of 12:02 minus 75 minutes
        /// is 10:47, which becomes 10:45.
        /// </summary>
        private static readonly IRoundTimeStrategy StartTimeRoundStrategy = new RoundDownTimeStrategy(TimeSpan.FromMinutes(5));
        protected override string MetricNamespace { get { return "AWS/EBS"; } }

        public CloudVolumesMetricsPoller(IAmazonClientFactory amazonClientFactory) : base(amazonClientFactory)
        {
        }

        /// <summary>
        /// The base class still takes the later of this value and the volume's last boundary, so
        /// the rounding only matters when that boundary is older.
        /// </summary>
        protected override DateTime InitializeStartTimestamp(DateTime endTime)
        {
            return StartTimeRoundStrategy.RoundTime(base.InitializeStartTimestamp(endTime));
        }

        internal override PollingCloudMetricsResult<AwsCloudVolumeMetricDatapointStatisticsResult> PollMetricsForOneEntity(string volumeId,
            IAwsMetricsClient client, TimeSpan aggregationPeriod, DateTime startTime)
        {
            Logger.DebugFormat("Polling AWS metrics of volume {0}. Start time: {1:u}", volumeId, startTime);
            // Only the VolumeId dimension is sent. PollOneVolumeMetricAndPivot reads it back by
            // name to label its error messages.
            var dimensions = new[] { new AwsDimension { Name = "VolumeId", Value = volumeId } };
            // A SortedDictionary keyed by UTC timestamp yields rows in ascending time order. The
            // base class needs that order to pick the newest row as the boundary.
            var volumeResults = new SortedDictionary<DateTime, AwsCloudVolumeMetricDatapointStatisticsResult>();
            // Collects one error per failed metric. The base class stores the list under the
            // volume ID.
            var pollingErrors = new List<CloudPollingError>();

            // Each call sends one request and merges its points into volumeResults. Each lambda
            // sets only its own metric's fields, so later calls add to existing rows rather than
            // replace them.
            PollOneVolumeMetricAndPivot(client, "VolumeWriteOps", dimensions, new[] { AwsMetricStatistics.Sum },
                AwsStandardUnits.Count, (dataPoint, result) => { result.VolumeWriteOpsSum = dataPoint.Sum; }, volumeResults, pollingErrors, aggregationPeriod, startTime);
            PollOneVolumeMetricAndPivot(client, "VolumeReadOps", dimensions, new[] { AwsMetricStatistics.Sum },
                AwsStandardUnits.Count, (dataPoint, result) => { result.VolumeReadOpsSum = dataPoint.Sum; }, volumeResults, pollingErrors, aggregationPeriod, startTime);
            PollOneVolumeMetricAndPivot(client, "VolumeQueueLength", dimensions,
                new[] { AwsMetricStatistics.Average, AwsMetricStatistics.SampleCount }, AwsStandardUnits.Count,
                (dataPoint, result) =>
                {
                    result.VolumeQueueLengthAverage = dataPoint.Average;
                    result.VolumeQueueLengthSampleCount = dataPoint.SampleCount;
                }, volumeResults, pollingErrors, aggregationPeriod, startTime);
            PollOneVolumeMetricAndPivot(client, "VolumeIdleTime", dimensions, new[] { AwsMetricStatistics.Sum },
                AwsStandardUnits.Seconds, (dataPoint, result) => { result.VolumeIdleTimeSum = dataPoint.Sum; }, volumeResults, pollingErrors, aggregationPeriod, startTime);
            PollOneVolumeMetricAndPivot(client, "VolumeTotalWriteTime", dimensions, new[] { AwsMetricStatistics.Sum },
                AwsStandardUnits.Seconds, (dataPoint, result) => { result.VolumeTotalWriteTimeSum = dataPoint.Sum; }, volumeResults, pollingErrors, aggregationPeriod, startTime);
            PollOneVolumeMetricAndPivot(client, "VolumeTotalReadTime", dimensions, new[] { AwsMetricStatistics.Sum },
                AwsStandardUnits.Seconds, (dataPoint, result) => { result.VolumeTotalReadTimeSum = dataPoint.Sum; }, volumeResults, pollingErrors, aggregationPeriod, startTime);
            // According to http://docs.aws.amazon.com/cli/latest/reference/cloudwatch/get-metric-statistics.html#options
            // Because SampleCount is used here we have to use same (default) period for all following calls of get-metric-statistics
            // because API needs be same for an explicit statistics list. Mixing data will distort results
            PollOneVolumeMetricAndPivot(client, "VolumeThroughputPercentage", dimensions, new[] { AwsMetricStatistics.Sum, AwsMetricStatistics.SampleCount },
                AwsStandardUnits.Percent, (dataPoint, result) =>
                {
                    result.VolumeThroughputPercentageSum = dataPoint.Sum;
                    result.VolumeThroughputPercentageSampleCount = dataPoint.SampleCount;
                }, volumeResults, pollingErrors, aggregationPeriod, startTime);
            PollOneVolumeMetricAndPivot(client, "VolumeWriteBytes", dimensions, new[] { AwsMetricStatistics.Sum, AwsMetricStatistics.SampleCount },
                AwsStandardUnits.Bytes, (dataPoint, result) =>
                {
                    result.VolumeWriteBytesSum = dataPoint.Sum;
                    result.VolumeWriteBytesSampleCount = dataPoint.SampleCount;
                }, volumeResults, pollingErrors, aggregationPeriod, startTime);
            PollOneVolumeMetricAndPivot(client, "VolumeReadBytes", dimensions, new[] { AwsMetricStatistics.Sum, AwsMetricStatistics.SampleCount },
                AwsStandardUnits.Bytes, (dataPoint, result) =>
                {
                    result.VolumeReadBytesSum = dataPoint.Sum;
                    result.VolumeReadBytesSampleCount = dataPoint.SampleCount;
                }, volumeResults, pollingErrors, aggregationPeriod, startTime);
            PollOneVolumeMetricAndPivot(client, "VolumeConsumedReadWriteOps", dimensions, new[] { AwsMetricStatistics.Sum },
                AwsStandardUnits.Count, (dataPoint, result) => { result.VolumeConsumedReadWriteOpsSum = dataPoint.Sum; }, volumeResults, pollingErrors, aggregationPeriod, startTime);

            // Metrics exposes the dictionary values, already sorted by time. A row can lack some
            // metric fields if those requests failed or returned no point for that time.
            return new PollingCloudMetricsResult<AwsCloudVolumeMetricDatapointStatisticsResult>
            {
                Metrics = volumeResults.Values,
                PollingErrors = pollingErrors
            };
        }

        /// <summary>
        /// Sends one metric request, then either pivots its points into result or records an error
        /// for a null response.
        /// </summary>
        private void PollOneVolumeMetricAndPivot(IAwsMetricsClient client, string metricName,
            IEnumerable<AwsDimension> dimensions, IEnumerable<AwsMetricStatistics> statistics, AwsStandardUnits unit,
            Action<DataPoint, AwsCloudVolumeMetricDatapointStatisticsResult> pivotAction,
            IDictionary<DateTime, AwsCloudVolumeMetricDatapointStatisticsResult> result,
            IList<CloudPollingError> pollingErrors, TimeSpan aggregationPeriod, 
            DateTime startTime)
        {
            // PollSingleMetric returns null after catching an AwsClientException and has already
            // logged it in general terms. The else branch adds a volume-specific log line and
            // error entry.
            var awsStatistics = PollSingleMetric(client, metricName, dimensions, statistics, startTime, unit);
            if (awsStatistics != null)
            {
                // Period is set only when a row is first created, so every row carries the
                // aggregation period, whichever metric created it.
                Action<AwsCloudVolumeMetricDatapointStatisticsResult> customization = 
                    data => data.Period = aggregationPeriod;
                PivotOneDataPointMetric(awsStatistics, pivotAction, result, customization);
            } 
            else
            {
                // The message falls back to [Unknown] when no VolumeId dimension is present.
                var volumeId = dimensions.FirstOrDefault(dimension => dimension.Name == "VolumeId")?.Value;
                var errorText = $"Cloud AWS Polling Job error for volume {(volumeId ?? "[Unknown]")} - error while polling metric {metricName}";
                Logger.Error(errorText);
                var error = new CloudPollingError() 
                {
                    Code = CloudErrorCode.CloudVolumePollingError,
                    Message = errorText
                };

                pollingErrors.Add(error);
            }
        }
    }
}
