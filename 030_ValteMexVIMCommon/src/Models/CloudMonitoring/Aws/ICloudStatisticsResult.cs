using System;

namespace ValteMex.VIM.Common.Models.CloudMonitoring.Aws
{
	/// <summary>
	/// A cloud statistics result interface
	/// </summary>
	public interface ICloudStatisticsResult
	{
		/// <summary>
		/// Gets or sets the timestamp
		/// </summary>
		DateTime TimeStamp { get; set; }

		/// <summary>
		/// Whether statistics are complete (result is expected to have TimeStamp set)
		/// </summary>
		bool IsComplete { get; }
	}
}
