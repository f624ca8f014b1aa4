/*
 * Collects metric lists keyed by item id for one poll. It also collects per-item polling errors
 * and the request count, next to the poll state boundaries that were passed in or freshly created.
 */
using System.Collections.Generic;

using ValteMex.VIM.Common.Models.CloudMonitoring;
using ValteMex.VIM.Common.Models.CloudMonitoring.Aws;
using ValteMex.VIM.Pollers.CloudAWS.StateBoundaries;

namespace ValteMex.VIM.Pollers.CloudAWS.Results
{
	public class MultiGenericMetricsResult<TR> where TR : ICloudStatisticsResult
	{
		public int RequestCount { get; set; }

		public IDictionary<string, List<TR>> Metrics { get; } = new Dictionary<string, List<TR>>();

		public IDictionary<string, IList<CloudPollingError>> PollingErrors { get; set; }  = 
			new Dictionary<string, IList<CloudPollingError>>();

		public EntityPollStateBoundaries PollStateBoundaries { get; private set; }

		public MultiGenericMetricsResult(EntityPollStateBoundaries pollStateBoundaries)
		{
			PollStateBoundaries = pollStateBoundaries;
		}

		/// <summary>
		/// The parameterless internal constructor starts from an empty boundary set.
		/// </summary>
		internal MultiGenericMetricsResult() : this(new EntityPollStateBoundaries()) { }

		/// <summary>
		/// Uses the indexer, so a second call for the same id replaces the earlier list instead of
		/// appending to it.
		/// </summary>
		public void SetItemMetrics(string itemId, List<TR> metrics)
		{
			Metrics[itemId] = metrics;
		}
	}
}
