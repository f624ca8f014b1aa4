using System;

namespace NCrontab
{
	/// <summary>
	/// Represents a function that accumulates the values of an interval
	/// into a crontab field.
	/// </summary>

	public delegate ExceptionProvider CrontabFieldAccumulator(int start, int end, int interval, ExceptionHandler onError);

	/// <summary>
	/// Represents a function that notifies the caller of an exception.
	/// </summary>

	public delegate void ExceptionHandler(Exception e);

	/// <summary>
	/// Represents a function that provides a new <see cref="Exception"/>
	/// </summary>

	public delegate Exception ExceptionProvider();

	/// <summary>
	/// Kinds of crontab fields.
	/// </summary>

	[Serializable]
	public enum CrontabFieldKind
	{
		/// <summary>
		/// Ordered as in a crontab line: minute, hour, day, month, day of week.
		/// </summary>
		Minute,
		Hour,
		Day,
		Month,
		DayOfWeek,
	}
}
