/*
 * Times one traced step. TraceInstance stamps a TraceEntry with UTC time, message and level when
 * created, and Dispose writes the elapsed milliseconds into it, so wrapping a step in a using
 * block fills DurationMs when the block ends.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.AppStack
{
	[DataContract (Name = "TraceEntry", Namespace = "http://schemas.valtemex.com/2014/Orion/Appstack")]
	public class TraceEntry
	{
		[DataMember (Name = "Timestamp", IsRequired = true, Order = 1)]
		public DateTime Timestamp { get; set; }

		/// <summary>
		/// EmitDefaultValue false drops DurationMs and TraceLevel when they are 0, so a zero value
		/// is simply absent from the output.
		/// </summary>
		[DataMember (Name = "DurationMs", IsRequired = false, EmitDefaultValue = false, Order = 2)]
		public long DurationMs { get; set; }

		[DataMember (Name = "Message", IsRequired = true, Order = 3)]
		public string Message { get; set; }

		[DataMember (Name = "Details", IsRequired = false, EmitDefaultValue = false, Order = 4)]
		public string Details { get; set; }

		[DataMember (Name = "TraceLevel", IsRequired = false, EmitDefaultValue = false, Order = 5)]
		public int TraceLevel { get; set; }
	}

	public class TraceInstance : IDisposable
	{
		readonly Stopwatch _stopwatch;
		readonly long _startMs;

		public TraceEntry Entry { get; private set; }

		public TraceInstance (string message, int level) : this (null, message, level)
		{
		}

		/// <summary>
		/// With a Stopwatch, the start is its current ElapsedMilliseconds, e.g. 1200. The watch is
		/// neither started nor reset here, so it must already be running for time to count.
		/// </summary>
		public TraceInstance (Stopwatch sw, string message, int level)
		{
			_stopwatch = sw;
			if (_stopwatch != null)
				_startMs = _stopwatch.ElapsedMilliseconds;

			Entry = new TraceEntry
						{
							Timestamp = DateTime.UtcNow,
							Message = message,
							TraceLevel = level
						};
		}

		/// <summary>
		/// Each call recomputes DurationMs up to now. If the stopwatch now reads 1450, then 1450 -
		/// 1200 gives 250; without a stopwatch, the UTC clock difference since Timestamp is used.
		/// </summary>
		public void Dispose ()
		{
			if (_stopwatch != null)
				Entry.DurationMs = _stopwatch.ElapsedMilliseconds - _startMs;
			else
				Entry.DurationMs = (long) (DateTime.UtcNow - Entry.Timestamp).TotalMilliseconds;
		}
	}
}
