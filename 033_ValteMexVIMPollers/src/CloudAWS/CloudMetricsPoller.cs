/*
 * Shared polling loop for AWS metric statistics, with each subclass supplying the namespace and
 * the per-entity fetch. PollMetrics creates one metrics client for the region, end time and
 * aggregation period. For each entity it picks a start time from the previous poll boundary, lets
 * the subclass fetch rows through PollMetricsForOneEntity, and hands the rows to
 * CheckPolledMetricsBoundaries. That step drops rows already reported, moves the entity's boundary
 * forward and stores the rows to release. A MultiGenericMetricsResult seeded with the previous
 * boundaries is shared by all steps and returned with the client's request count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValteMex.CloudMonitoring.Aws;
using ValteMex.CloudMonitoring.Shared.AwsRegions;
using ValteMex.Logging;
using ValteMex.VIM.Common.Models.CloudMonitoring.Aws;
using ValteMex.VIM.Pollers.CloudAWS.Results;
using ValteMex.VIM.Pollers.CloudAWS.StateBoundaries;

namespace ValteMex.VIM.Pollers.CloudAWS
{
    abstract class CloudMetricsPoller<T> : ICloudMetricsPoller<T>
        where T : ICloudStatisticsResult
    {
        private static readonly Log Logger = new Log();
        /// <summary>
        /// Default look-back. Without a newer boundary, polling starts 75 minutes before endTime:
        /// an end of 12:00 gives a start of 10:45. Subclasses may adjust this through
        /// InitializeStartTimestamp.
        /// </summary>
        private static readonly TimeSpan LongestPollingTimeSpan = TimeSpan.FromMinutes(75);

        protected abstract string MetricNamespace { get; }

        /// <summary>
        /// PollMetrics reads its Metrics and PollingErrors. The order of Metrics matters, because
        /// CheckPolledMetricsBoundaries treats the last complete row as the newest.
        /// </summary>
        internal abstract PollingCloudMetricsResult<T> PollMetricsForOneEntity(string entityId, IAwsMetricsClient client,
            TimeSpan aggregationPeriod, DateTime startTime);

        private IAmazonClientFactory AmazonClientFactory { get; set; }

        protected CloudMetricsPoller(IAmazonClientFactory amazonClientFactory)
        {
            if (amazonClientFactory == null)
            {
                throw new ArgumentNullException("amazonClientFactory");
            }

            AmazonClientFactory = amazonClientFactory;
        }

        /// <summary>
        /// Wraps one GetMetricStatistics call in this poller's namespace. An AwsClientException is
        /// logged and turned into a null return, so one failing metric does not stop the others,
        /// and callers must check for null. Any other exception propagates.
        /// </summary>
        protected AwsStatistics PollSingleMetric(IAwsMetricsClient client, string metricName,
            IEnumerable<AwsDimension> dimensions, IEnumerable<AwsMetricStatistics> statistics, DateTime startTime,
            AwsStandardUnits? unit = null)
        {
            try
            {
                return client.GetMetricStatistics(MetricNamespace, metricName, dimensions, statistics, startTime, unit);
            }
            catch (AwsClientException e)
            {
                Logger.Error(
                    string.Format("Failed to poll AWS for metric {0} in namespace {1}. Will not be able to compute some metrics.",
                        metricName, MetricNamespace), e);
                return null;
            }
        }

        /// <summary>
        /// Earliest start a poll may use, however old the boundary is. It is virtual so a subclass
        /// can reshape it.
        /// </summary>
        protected virtual DateTime InitializeStartTimestamp(DateTime endTime)
        {
            return endTime.Subtract(LongestPollingTimeSpan);
        }

        /// <summary>
        /// The start time is the later of the entity's last boundary and the default look-back.
        /// With an end of 12:00, a boundary of 11:30 gives 11:30, while a boundary of 09:00 gives
        /// 10:45, so data older than the look-back is never requested.
        /// </summary>
        private DateTime InitializeTimestamps(PollingStateBoundary lastPollBoundary, DateTime endTime)
        {
            DateTime standardStartTime = InitializeStartTimestamp(endTime);
            DateTime startTime = new[] {lastPollBoundary.TimeStamp, standardStartTime}.Max();
            Logger.DebugFormat("startTime: {0:u} standardStartTime: {1:u} endTime:{2:u}", startTime, standardStartTime,
                endTime);
            return startTime;
        }

        public MultiGenericMetricsResult<T> PollMetrics(AwsClientSettings awsClientSettings, AwsRegion region,
            IEnumerable<string> entityIds, EntityPollStateBoundaries lastPollStates, DateTime endTime,
            TimeSpan aggregationPeriod)
        {
            if (awsClientSettings == null)
            {
                throw new ArgumentNullException("awsClientSettings");
            }

            if (region == null)
            {
                throw new ArgumentNullException("region");
            }

            if (entityIds == null)
            {
                throw new ArgumentNullException("entityIds");
            }

            if (lastPollStates == null)
            {
                throw new ArgumentNullException("lastPollStates");
            }

            // One client serves every entity in this call. Its RequestCount is read before the
            // using block disposes it.
            using (var metricClient = AmazonClientFactory.CreateAwsMetricsClient(awsClientSettings, region,
                endTime, aggregationPeriod))
            {
                // Seeding with the previous boundaries means an entity whose poll yields no new
                // rows keeps its old boundary.
                var multiResult = new MultiGenericMetricsResult<T>(lastPollStates);
                foreach (var entityId in entityIds)
                {
                    PollingStateBoundary lastPollBoundary = multiResult.PollStateBoundaries.GetBoundary(entityId);
                    DateTime startTime = InitializeTimestamps(lastPollBoundary, endTime);
                    PollingCloudMetricsResult<T> metricsResult = PollMetricsForOneEntity(entityId, metricClient,
                        aggregationPeriod, startTime);
                    // Errors are recorded for each entity before, and independently of, the
                    // boundary checks below.
                    multiResult.PollingErrors.Add(entityId, metricsResult.PollingErrors);

                    Logger.DebugFormat("Polling of {0} received #{1}.", entityId, metricsResult.Metrics.Count);
                    VerboseLogAllMetrics(metricsResult.Metrics, "all polled items:");
                    CheckPolledMetricsBoundaries(entityId, multiResult, metricsResult.Metrics, lastPollBoundary);
                }
                multiResult.RequestCount = metricClient.RequestCount;
                Logger.DebugFormat("RequestCount: {0}", metricClient.RequestCount);
                return multiResult;
            }
        }

        /// <summary>
        /// Pivots one metric's data points into rows keyed by UTC timestamp, so several metrics
        /// polled for the same entity merge into one row per time. A row is created, and passed to
        /// customizeCreatedDataPoint, only the first time its timestamp appears. pivotAction then
        /// writes this metric's fields into the row. For example, VolumeReadOps and VolumeWriteOps
        /// points at 10:05 both fill the same row.
        /// </summary>
        protected void PivotOneDataPointMetric<TResult>(AwsStatistics awsStatistics,
            Action<DataPoint, TResult> pivotAction, IDictionary<DateTime, TResult> result,
            Action<TResult> customizeCreatedDataPoint) where TResult : ICloudStatisticsResult, new()
        {
            foreach (var metricDatum in awsStatistics.DataPoints)
            {
                // Converting to UTC makes points of different metrics at the same instant land on
                // the same key.
                var timeStamp = metricDatum.Timestamp.ToUniversalTime();
                TResult volumeResult;
                if (!result.TryGetValue(timeStamp, out volumeResult))
                {
                    volumeResult = new TResult
                    {
                        TimeStamp = timeStamp
                    };

                    customizeCreatedDataPoint.Invoke(volumeResult);

                    result[timeStamp] = volumeResult;
                }
                pivotAction.Invoke(metricDatum, volumeResult);
            }
        }

        private void CheckPolledMetricsBoundaries(string instanceId, MultiGenericMetricsResult<T> result, ICollection<T> metrics,
           PollingStateBoundary lastPollResult)
        {
            // After an incomplete boundary nothing is filtered, because that boundary row was held
            // back and must be accepted again. Reassigning the parameter leaves the caller's
            // collection unchanged.
            if (lastPollResult.IsComplete)
            {
                metrics = metrics.Where(p => p.TimeStamp > lastPollResult.TimeStamp).ToList();
            }

            // With no new rows, the entity keeps its previous boundary and no metrics are set for
            // it.
            if (!metrics.Any())
            {
                return;
            }

            var groupByIsCompleteFlag = SplitMetricsListByCompletnessFlag(metrics);
            var completeDataPoints = groupByIsCompleteFlag[true];
            var incompleteDataPoints = groupByIsCompleteFlag[false];

            Logger.DebugFormat("Id:{0} Data points received:{1} Complete:{2} Incomplete:{3}", instanceId, metrics.Count,
                completeDataPoints.Count, incompleteDataPoints.Count);

            ICloudStatisticsResult newBoundary = null;
            // LastOrDefault picks the newest complete row only if metrics arrive in ascending time
            // order. GroupBy keeps the input order inside each group.
            newBoundary = completeDataPoints.LastOrDefault();

            // A single incomplete row sets no boundary and is held back, so SetItemMetrics below
            // receives an empty list.
            if (newBoundary == null && (metrics.Count >= 2))
            {
                newBoundary = metrics.LastOrDefault();
            }

            if (newBoundary != null)
            {
                Logger.DebugFormat("newBoundary: {0:u} isComplete:{1}", newBoundary.TimeStamp, newBoundary.IsComplete);
                // last found complete item and earlier incomplete items
                completeDataPoints.AddRange(incompleteDataPoints.Where(x => x.TimeStamp < newBoundary.TimeStamp));
                result.PollStateBoundaries.SetBoundary(instanceId, newBoundary);
            }

            // This runs even when no boundary was set. The incomplete rows appended above are not
            // re-sorted, so the list need not be in time order.
            result.SetItemMetrics(instanceId, completeDataPoints);
            VerboseLogAllMetrics(completeDataPoints, "items to result:");
        }

        /// <summary>
        /// Both keys are present afterwards, so indexing [true] and [false] cannot throw
        /// KeyNotFoundException even when every row has the same flag.
        /// </summary>
        private static Dictionary<bool, List<T>> SplitMetricsListByCompletnessFlag(ICollection<T> metrics)
        {
            var groupByIsCompleteFlag = metrics.GroupBy(x => x.IsComplete)
                .ToDictionary(g => g.Key, g => g.ToList());

            EnsureDictionaryKeyExists(groupByIsCompleteFlag, false);
            EnsureDictionaryKeyExists(groupByIsCompleteFlag, true);
            return groupByIsCompleteFlag;
        }

        private static void EnsureDictionaryKeyExists(Dictionary<bool, List<T>> groupByIsCompleteFlag, bool key)
        {
            if (!groupByIsCompleteFlag.ContainsKey(key))
            {
                groupByIsCompleteFlag[key] = new List<T>();
            }
        }

        /// <summary>
        /// Skips enumeration when verbose logging is off or there is nothing to log.
        /// </summary>
        private void VerboseLogAllMetrics(ICollection<T> metrics, string logInfo)
        {
            if (!Logger.IsVerboseEnabled || !metrics.Any())
            {
                return;
            }
            Logger.Verbose(logInfo);
            foreach (var metric in metrics)
            {
                Logger.Verbose(metric);
            }
        }
    }
}
