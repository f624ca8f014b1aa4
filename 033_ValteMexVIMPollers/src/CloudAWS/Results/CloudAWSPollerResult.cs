/*
 * Gathers everything one AWS region poll produces into a data contract: instance metrics, auto
 * scaling results, volumes, volume statuses, volume metrics and errors. It also records the
 * CloudWatch request count and flags. Errors are looked up by numeric code through two helper
 * methods over AggregateResultErrors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

using ValteMex.VIM.Common.Models;
using ValteMex.VIM.Common.Models.CloudMonitoring;
using ValteMex.VIM.Common.Models.CloudMonitoring.Aws;

using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.VIM.Pollers.CloudAWS.Results
{
	[Serializable]
	[DataContract(Name = "CloudAWSPollerResult", Namespace = "http://schemas.valtemex.com/2008/Virtualization")]
	public class CloudAWSPollerResult : PollerResultBase
	{
		[DataMember]
		public string RegionName { get; set; }

		[DataMember]
		public int PollingInterval { get; set; }

		[DataMember]
		public int CloudWatchRequestCount { get; set; }

		/// <summary>
		/// Unlike the other collections here, this one has no initializer, so it is null until a
		/// caller assigns it.
		/// </summary>
		[DataMember]
		public IEnumerable<AutoScalingInstanceResult> CloudAutoScalingInstancesResults { get; set; }

		[DataMember]
		public IList<CloudInstanceMetricStatisticsResult> CloudInstanceMetricStatisticsResults { get; set; } =
			new List<CloudInstanceMetricStatisticsResult>();

		[DataMember]
		public IEnumerable<CloudVolume> CloudVolumesResults { get; set; } = new List<CloudVolume>();

		[DataMember]
		public IEnumerable<CloudVolumeStatus> CloudVolumeStatusResults { get; set; } = new List<CloudVolumeStatus>();

		[DataMember]
		public IEnumerable<AwsCloudVolumeMetricStatisticsResult> CloudVolumeMetricStatisticsResults { get; set; } =
			new List<AwsCloudVolumeMetricStatisticsResult>();

		[DataMember]
		public IList<ResultError> AggregateResultErrors { get; set; } = new List<ResultError>();

		[DataMember]
		public bool DisableCloudWatch { get; set; }

		[DataMember]
		public int InstancePollingPage { get; set; }

		/// <summary>
		/// True when any aggregated error has this code; with an empty error list it returns false.
		/// </summary>
		public bool HasPollingError(uint cloudErrorCode)
		{
			return AggregateResultErrors.Any(error => error.ErrorCode == cloudErrorCode);
		}

		/// <summary>
		/// Returns the first error with a matching code, or the default value of ResultError when
		/// none matches; the result may therefore need a check before use.
		/// </summary>
		public ResultError GetPollingErrorByCode(uint cloudPollingError)
		{
			return AggregateResultErrors.FirstOrDefault(error => error.ErrorCode == cloudPollingError);
		}

		public override string ToString()
		{
			// Adds region, request count and the CloudWatch flag to the base text for logging.
			return
				$"{base.ToString()} {nameof(RegionName)}:{RegionName} {nameof(CloudWatchRequestCount)}:{CloudWatchRequestCount} DisableCloudWatch:{DisableCloudWatch}";
		}
	}
}
