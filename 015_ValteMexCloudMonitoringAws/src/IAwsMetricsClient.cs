/*
 * Disposable client that fetches statistics for one metric and its dimensions from a given start
 * time, with an optional unit, and exposes a request count.
 */
using System;
using System.Collections.Generic;

namespace ValteMex.CloudMonitoring.Aws
{
    public interface IAwsMetricsClient : IDisposable
    {
        AwsStatistics GetMetricStatistics(
            string metricNamespace,
            string metricName,
            IEnumerable<AwsDimension> dimensions,
            IEnumerable<AwsMetricStatistics> statistics,
            DateTime startTime,
            AwsStandardUnits? unit = null);

        int RequestCount { get; }
    }
}
