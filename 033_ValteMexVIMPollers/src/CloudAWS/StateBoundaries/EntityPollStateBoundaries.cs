/*
 * Keeps, per item id, the last polling boundary (timestamp and completeness) in a serialized
 * dictionary. Callers read a boundary before polling and then store either one built from a
 * statistics result or one marked complete at a given time.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using ValteMex.VIM.Common.Models.CloudMonitoring.Aws;

namespace ValteMex.VIM.Pollers.CloudAWS.StateBoundaries
{
	[Serializable]
	[DataContract(Name = "EntityPollStateBoundaries", Namespace = "http://schemas.valtemex.com/2008/Virtualization")]
	public class EntityPollStateBoundaries
	{
		public PollingStateBoundary GetBoundary(string itemId)
		{
			// For an unknown id this stores and returns a default boundary (minimum DateTime, not
			// complete), so lookups add entries.
			return boundaries.TryGetValue(itemId,out var boundary) ? boundary : (boundaries[itemId] = default (PollingStateBoundary));
		}

		public void SetBoundary(string itemId, ICloudStatisticsResult result)
		{
			boundaries[itemId] = new PollingStateBoundary(result);
		}

		internal void SetBoundaryForComplete(string itemId, DateTime time)
		{
			// Marks the item complete at the given time, which is converted to UTC by the boundary
			// constructor.
			boundaries[itemId] = new PollingStateBoundary(true, time);
		}

		[DataMember]
		private readonly IDictionary<string, PollingStateBoundary> boundaries = new Dictionary<string, PollingStateBoundary>();
	}
}
