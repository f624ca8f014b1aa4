/*
 * Describes the point up to which an entity has been polled and whether that point is complete.
 * Both constructors store the timestamp in UTC.
 */
using System;
using System.Runtime.Serialization;

using ValteMex.VIM.Common.Models.CloudMonitoring.Aws;

namespace ValteMex.VIM.Pollers.CloudAWS.StateBoundaries
{
	[Serializable]
	[DataContract(Name = "PollingStateBoundary", Namespace = "http://schemas.valtemex.com/2008/Virtualization")]
	public struct PollingStateBoundary
	{
		[DataMember]
		public DateTime TimeStamp { get; private set; }

		[DataMember]
		public bool IsComplete { get; private set; }

		public PollingStateBoundary(ICloudStatisticsResult result)
		{
			// A null result gives the same state as the default struct: minimum time, not
			// complete.
			if (result == null)
			{
				TimeStamp = default (DateTime);
				IsComplete = false;
			}
			else
			{
				// ToUniversalTime treats a Local or Unspecified time as local and shifts it, while
				// a Utc time passes through unchanged.
				TimeStamp = result.TimeStamp.ToUniversalTime();
				IsComplete = result.IsComplete;
			}
		}

		internal PollingStateBoundary(bool isComplete, DateTime timeStamp)
		{
			TimeStamp = timeStamp.ToUniversalTime();
			IsComplete = isComplete;
		}

		public override string ToString()
		{
			// The "u" format prints a sortable date and time ending in Z.
			return $"{TimeStamp:u} {nameof (IsComplete)}:{IsComplete}";
		}
	}
}
