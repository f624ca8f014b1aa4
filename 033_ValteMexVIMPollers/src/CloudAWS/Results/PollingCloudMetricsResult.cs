/*
 * Pairs a collection of metrics with the polling errors met while fetching them.
 */
using System.Collections.Generic;

using ValteMex.VIM.Common.Models.CloudMonitoring;

namespace ValteMex.VIM.Pollers.CloudAWS.Results
{
	internal class PollingCloudMetricsResult<T>
	{
		public ICollection<T> Metrics { get; set; }

		public IList<CloudPollingError> PollingErrors { get; set; }
	}
}
