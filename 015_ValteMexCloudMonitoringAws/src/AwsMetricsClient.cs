/*
 * Wraps a CloudWatch client, created by a factory for one region, so callers can read metric
 * statistics with their own types. Each GetMetricStatistics call takes the caller's namespace,
 * metric, dimensions, statistics, start time and optional unit. It joins these with the end time
 * and aggregation period fixed at construction, sends one request, and turns the returned
 * datapoints into an AwsStatistics. Failures from the call, a null response or a non-OK status all
 * surface as AwsClientException. After Dispose the client is released, and further queries throw
 * ObjectDisposedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using ValteMex.CloudMonitoring.Shared.AwsRegions;
using ValteMex.Logging;
using ValteMex.VIM.Common.CentralizedSettings;
using ValteMex.VIM.Common.Models.CloudMonitoring.Aws;
using Amazon.CloudWatch;
using Amazon.CloudWatch.Model;

namespace ValteMex.CloudMonitoring.Aws
{
    /// <summary>
    ///     Facade around the AWS .NET library to provide easier access to monitoring metric query APIs.
    /// </summary>
    internal class AwsMetricsClient : AwsRegionClient, IAwsMetricsClient
    {
        /// <summary>
        /// Set only by Dispose(true) and checked by ThrowIfDisposed before every query.
        /// </summary>
        private bool _disposed;
        private IAmazonCloudWatch _amazonCloudWatchClient;
        /// <summary>
        /// Fixed for the life of the instance, so every request from one client ends at the same
        /// moment and only the start time varies per call.
        /// </summary>
        private readonly DateTime _endTime;
        /// <summary>
        /// Sent as whole seconds with the fraction dropped: 5 minutes becomes 300, and 90.5 seconds
        /// becomes 90.
        /// </summary>
        private readonly TimeSpan _aggregationPeriod;
        /// <summary>
        /// Counts calls to CloudWatch that returned without throwing, including ones whose status
        /// later turns out not to be OK.
        /// </summary>
        private int _requestCount = 0;

        private static readonly Log Logger = new Log();
        /// <summary>
        /// Only these four units can be requested; any other AwsStandardUnits value makes the
        /// dictionary indexer in CreateStatisticsRequest throw KeyNotFoundException.
        /// </summary>
        private static readonly IDictionary<AwsStandardUnits, StandardUnit> UnitsMap = new Dictionary<AwsStandardUnits, StandardUnit>
        {
            { AwsStandardUnits.Count, StandardUnit.Count },
            { AwsStandardUnits.Percent, StandardUnit.Percent },
            { AwsStandardUnits.Seconds, StandardUnit.Seconds },
            { AwsStandardUnits.Bytes, StandardUnit.Bytes }
        };

        /// <summary>
        /// Builds the default factory from the shared polling settings instance, so clients made
        /// this way pick up the global connection configuration.
        /// </summary>
        public AwsMetricsClient(AwsClientSettings awsClientSettings, AwsRegion region, DateTime endTime, TimeSpan aggregationPeriod)
            : this(awsClientSettings, region, endTime, aggregationPeriod, new AmazonCloudWatchClientFactory(
                    CloudPollingSettings.Instance, new ClientConfigInitializer(), new ServicePointSettingsHelper()))
        {
        }

        /// <summary>
        /// The factory is used once, here, and the CloudWatch client exists from construction on;
        /// if the factory throws, no instance is created.
        /// </summary>
        public AwsMetricsClient(AwsClientSettings awsClientSettings, AwsRegion region, DateTime endTime, TimeSpan aggregationPeriod, IAmazonCloudWatchClientFactory amazonCloudWatchClientFactory)
            : base(awsClientSettings, region)
        {
            if (amazonCloudWatchClientFactory == null)
            {
                throw new ArgumentNullException("amazonCloudWatchClientFactory");
            }

            _endTime = endTime;
            _aggregationPeriod = aggregationPeriod;

            _amazonCloudWatchClient = amazonCloudWatchClientFactory.Create(awsClientSettings, region);
        }

        /// <summary>
        ///     Gets the metric statistics based on given inputs.
        /// </summary>
        /// <exception cref="ObjectDisposedException"> Thrown if the invoke method is called after the object has been disposed.</exception>
        /// <exception cref="ArgumentNullException">Thrown if any of arguments (excluding <paramref name="units"/>) is null.</exception>
        /// <exception cref="AwsClientException">Thrown if the client receives error from external source(e.g. AWS APIs) or there is some other issue while making the appropriate API call.</exception>
        public AwsStatistics GetMetricStatistics(string metricNamespace, string metricName, IEnumerable<AwsDimension> dimensions, IEnumerable<AwsMetricStatistics> statistics, DateTime startTime, AwsStandardUnits? units = null)
        {
            // The argument checks run before the disposed check, so a null argument on a disposed
            // instance still gives ArgumentNullException.
            if (metricNamespace == null) throw new ArgumentNullException("metricNamespace");
            if (metricName == null) throw new ArgumentNullException("metricName");
            if (dimensions == null) throw new ArgumentNullException("dimensions");
            if (statistics == null) throw new ArgumentNullException("statistics");
            ThrowIfDisposed();


            var request = CreateStatisticsRequest(startTime, _endTime, metricNamespace, metricName, dimensions, statistics, units);

            GetMetricStatisticsResponse response;
            try
            {
                // The counter is bumped only after this call returns, so thrown calls are not
                // counted.
                response = _amazonCloudWatchClient.GetMetricStatistics(request);
                _requestCount++;
            }
            catch(InternalServiceException ex)
            {
                // The four CloudWatch-specific exceptions are wrapped with the same message and
                // are not logged here; only the catch-all below logs before wrapping.
                throw new AwsClientException(string.Format("Failed to query AWS for metric: {0} of namespace {1}.", metricName, metricNamespace), ex);
            }
            catch (InvalidParameterCombinationException ex)
            {
                throw new AwsClientException(string.Format("Failed to query AWS for metric: {0} of namespace {1}.", metricName, metricNamespace), ex);
            }
            catch (InvalidParameterValueException ex)
            {
                throw new AwsClientException(string.Format("Failed to query AWS for metric: {0} of namespace {1}.", metricName, metricNamespace), ex);
            }
            catch (MissingRequiredParameterException ex)
            {
                throw new AwsClientException(string.Format("Failed to query AWS for metric: {0} of namespace {1}.", metricName, metricNamespace), ex);
            }
            catch (Exception ex)
            {
                // Adds the runtime exception type to the message, for example "Unexpected
                // System.TimeoutException thrown by AWS client."
                var exceptionMessage = string.Format("Failed to query AWS for metric: {0} of namespace {1}. Unexpected {2} thrown by AWS client.", metricName, metricNamespace, ex.GetType());
                Logger.Error(exceptionMessage, ex);
                throw new AwsClientException(exceptionMessage, ex);
            }

            // A null response or a status other than 200 is turned into an exception rather than
            // an empty result, so callers never get statistics from a failed reply.
            if (response != null)
            {
                if (response.HttpStatusCode == HttpStatusCode.OK)
                {
                    // Datapoints keep the order of the response; an empty Datapoints list gives an
                    // AwsStatistics with no points.
                    return new AwsStatistics(response.Datapoints.Select(ToDataPoint).ToList());
                }
                throw new AwsClientException(string.Format("Failed to query AWS for metric: {0} of namespace {1}. HttpStatusCode is {2} whereas expected {3}.", metricName, metricNamespace, response.HttpStatusCode, HttpStatusCode.OK));
            }
            throw new AwsClientException("Failed to query AWS for metric: " + metricName + " of namespace " + metricNamespace + ". Received null response.");
        }

        private GetMetricStatisticsRequest CreateStatisticsRequest(DateTime startTime, DateTime endTime, string metricNamespace, string metricName, IEnumerable<AwsDimension> dimensions, IEnumerable<AwsMetricStatistics> statistics, AwsStandardUnits? unit)
        {
            // A null unit leaves Unit unset, so CloudWatch returns datapoints for whatever unit
            // the metric was stored with.
            var metricRequest = new GetMetricStatisticsRequest
            {
                MetricName = metricName,
                StartTime = startTime,
                EndTime = endTime,
                Period = (int)_aggregationPeriod.TotalSeconds,
                Namespace = metricNamespace,
                Unit = unit.HasValue ? UnitsMap[unit.Value] : null
            };

            // Each statistic is sent as its ToString text, so that text must be a statistic name
            // that CloudWatch accepts.
            metricRequest.Statistics.AddRange(statistics.Select(s => s.ToString()));
            // Copies each name/value pair; an empty dimensions sequence sends no dimensions at
            // all.
            metricRequest.Dimensions.AddRange(dimensions.Select(d => new Dimension { Name = d.Name, Value = d.Value }));

            return metricRequest;
        }

        public int RequestCount => _requestCount;

        /// <summary>
        /// Copies the value fields and the timestamp of a datapoint; the datapoint's unit is not
        /// carried over.
        /// </summary>
        private static DataPoint ToDataPoint(Datapoint dataPoint)
        {
            return new DataPoint
            {
                Maximum = dataPoint.Maximum,
                Minimum = dataPoint.Minimum,
                Average = dataPoint.Average,
                SampleCount = dataPoint.SampleCount,
                Timestamp = dataPoint.Timestamp,
                Sum = dataPoint.Sum
            };
        }

        private void ThrowIfDisposed()
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(GetType().FullName);
            }
        }

        /// <summary>
        /// Releases Amazon CloudWatch resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose the underlying AWS client.
        /// </summary>
        /// <param name="disposing">Indicates whether the AWS client should be disposed.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls, or a call with disposing false, return without touching the client.
            if (_disposed || !disposing)
            {
                return;
            }

            if (_amazonCloudWatchClient != null)
            {
                _amazonCloudWatchClient.Dispose();
            }

            // Clearing the reference and setting the flag after disposal makes later queries fail
            // through ThrowIfDisposed rather than reach a released client.
            _amazonCloudWatchClient = null;
            _disposed = true;
        }
    }
}
