/*
 * A schedule given by frequency, start and optional end time, or by a cron expression with a time
 * zone ID and its resolved TimeZoneInfo; comparable for equality.
 */
using System;

namespace ValteMex.Orion.Core.Models.Interfaces
{
	public interface ISchedule : IEquatable<ISchedule>
	{
		int FrequencyId { get; set; }
		DateTime StartTime { get; set; }
		DateTime? EndTime { get; set; }
		string CronExpression { get; set; }
		string DisplayName { get; set; }
		string CronExpressionTimeZoneInfoId { get; set; }
		TimeZoneInfo CronExpressionTimeZoneInfo { get; }
	}
}
