/*
 * Declares a generic metrics poller that fetches statistics for many entity ids in one region up
 * to an end time at the given aggregation.
 */
using System;
using System.Collections.Generic;

using ValteMex.CloudMonitoring.Aws;
using ValteMex.CloudMonitoring.Shared.AwsRegions;
using ValteMex.VIM.Common.Models.CloudMonitoring.Aws;
using ValteMex.VIM.Pollers.CloudAWS.Results;
using ValteMex.VIM.Pollers.CloudAWS.StateBoundaries;

namespace ValteMex.VIM.Pollers.CloudAWS
{
	public interface ICloudMetricsPoller<T> where T : ICloudStatisticsResult
	{
		/// <summary>
		/// lastPollStates holds each entity's earlier boundary, and the returned result carries
		/// metrics keyed by entity id.
		/// </summary>
		MultiGenericMetricsResult<T> PollMetrics(AwsClientSettings awsClientSettings, AwsRegion region,
			IEnumerable<string> entityIds, EntityPollStateBoundaries lastPollStates, DateTime endTime, TimeSpan aggregation);
	}
}
