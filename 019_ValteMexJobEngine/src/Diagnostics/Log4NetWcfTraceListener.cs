/*
 * Turns WCF trace output into entries for a shared static logger. Each TraceData or TraceEvent
 * overload first asks the optional Filter whether to trace. If so, it builds a fresh multi-line
 * text in three steps: a header line from AppendHeader, the payload, then footer lines from
 * AppendFooter chosen by TraceOutputOptions. WriteLogEntry then maps the trace event type to a
 * logger level. Write and WriteLine skip the filter, header and footer and log the raw message at
 * Info level.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Text;

namespace ValteMex.JobEngine.Diagnostics
{
	/// <summary>
	/// Wcf trace writer to send red-text traces to the client log4net logger.
	/// </summary>
	public class Log4NetWcfTraceListener : TraceListener
	{
		private static readonly Logging.Log log = new Logging.Log();

		/// <summary>
		/// Reports the listener as thread-safe, so the tracing infrastructure may call it
		/// concurrently. Each call builds its text in its own StringBuilder, and the only shared
		/// field is the static log.
		/// </summary>
		public override bool IsThreadSafe
		{
			get
			{
				return true;
			}
		}

		public override void TraceData(TraceEventCache eventCache, string source, TraceEventType eventType, int id, object data)
		{
			// Each overload passes only its own payload to ShouldTrace and null for the rest:
			// data1 here, the data array in the params overload, the format and args or the
			// message in the TraceEvent overloads.
			if (Filter == null || Filter.ShouldTrace(eventCache, source, eventType, id, null, null, data, null))
			{
				// Seeding the builder with a newline makes every multi-line entry start on a fresh
				// line after the logger's own prefix.
				var sb = new StringBuilder(Environment.NewLine);
				AppendHeader(source, eventType, id, sb);
				if (data != null)
				{
					sb.AppendLine(data.ToString());
				}
				AppendFooter(eventCache, sb);
				WriteLogEntry(eventType, sb.ToString());
			}
		}

		public override void TraceData(TraceEventCache eventCache, string source, TraceEventType eventType, int id, params object[] data)
		{
			if (Filter == null || Filter.ShouldTrace(eventCache, source, eventType, id, null, null, null, data))
			{
				var sb = new StringBuilder(Environment.NewLine);
				AppendHeader(source, eventType, id, sb);
				if (data != null)
				{
					// Values are comma-separated, and a null element leaves an empty slot, so
					// {"a", null, "c"} becomes "a, , c". A null array adds no payload line at all.
					for (int i = 0; i < data.Length; ++i)
					{
						if (i != 0) sb.Append(", ");
						if (data[i] != null)
						{
							sb.Append(data[i].ToString());
						}
					}
					sb.AppendLine();
				}
				AppendFooter(eventCache, sb);
				WriteLogEntry(eventType, sb.ToString());
			}
		}

		public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string format, params object[] args)
		{
			if (Filter == null || Filter.ShouldTrace(eventCache, source, eventType, id, format, args, null, null))
			{
				var sb = new StringBuilder(Environment.NewLine);
				AppendHeader(source, eventType, id, sb);
				// With null args the format string is written as-is, braces included; passing a
				// null args array to String.Format would throw ArgumentNullException.
				if (args != null)
				{
					sb.AppendLine(String.Format(CultureInfo.InvariantCulture, format, args));
				}
				else
				{
					sb.AppendLine(format);
				}
				AppendFooter(eventCache, sb);
				WriteLogEntry(eventType, sb.ToString());
			}
		}

		public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string message)
		{
			if (Filter == null || Filter.ShouldTrace(eventCache, source, eventType, id, message, null, null, null))
			{
				var sb = new StringBuilder(Environment.NewLine);
				AppendHeader(source, eventType, id, sb);
				sb.AppendLine(message);
				AppendFooter(eventCache, sb);
				WriteLogEntry(eventType, sb.ToString());
			}
		}

		public override void Write(string message)
		{
			// Write and WriteLine behave identically: neither adds a newline, a header, a footer
			// or a filter check.
			WriteLogEntry(TraceEventType.Information, message);
		}

		public override void WriteLine(string message)
		{
			WriteLogEntry(TraceEventType.Information, message);
		}

		protected virtual void WriteLogEntry(TraceEventType eventType, string message)
		{
			// Null or empty messages are dropped, so nothing is logged for them at any level.
			if (!string.IsNullOrEmpty(message))
			{
				switch (eventType)
				{
					case TraceEventType.Critical:
						log.Fatal(message);
						break;
					case TraceEventType.Error:
						log.Error(message);
						break;
					case TraceEventType.Warning:
						log.Warn(message);
						break;
					case TraceEventType.Information:
						log.Info(message);
						break;
					case TraceEventType.Verbose:
						log.Debug(message);
						break;
					// Event types with no case of their own, such as Start, Stop, Suspend, Resume
					// and Transfer, are logged at Debug like Verbose.
					default:
						log.Debug(message);
						break;
				}
			}
		}

		protected virtual void AppendHeader(string source, TraceEventType eventType, int id, StringBuilder sb)
		{
			// For example, source "System.ServiceModel", type Error and id 3 give the line
			// "System.ServiceModel Error: 3 : ", with the payload following on the next line.
			sb.AppendLine(string.Format(CultureInfo.InvariantCulture,
				"{0} {1}: {2} : ",
				source,
				eventType.ToString(),
				id.ToString(CultureInfo.InvariantCulture)));
		}

		protected virtual void AppendFooter(TraceEventCache eventCache, StringBuilder sb)
		{
			if (null == sb) throw new ArgumentNullException("sb");

			// With no event cache, no footer is written even when TraceOutputOptions request
			// fields.
			if (eventCache != null)
			{
				if (IsEnabled(TraceOptions.ProcessId))
				{
					sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "ProcessId={0}", eventCache.ProcessId));
				}

				if (IsEnabled(TraceOptions.LogicalOperationStack))
				{
					sb.Append("LogicalOperationStack=");
					var operationStack = eventCache.LogicalOperationStack;
					bool first = true;
					// Stack entries are comma-separated on one line; an empty stack still writes
					// "LogicalOperationStack=" followed by a line break.
					foreach (var iter in operationStack)
					{
						if(!first) sb.Append(", ");
						else first = false;

						sb.Append(iter.ToString());
					}
					sb.AppendLine(string.Empty);
				}

				if (IsEnabled(TraceOptions.ThreadId))
				{
					sb.AppendLine("ThreadId=" + eventCache.ThreadId);
				}

				if (IsEnabled(TraceOptions.DateTime))
				{
					// The "o" round-trip format keeps the full date, time and kind information
					// independent of culture.
					sb.AppendLine("DateTime=" + eventCache.DateTime.ToString("o", CultureInfo.InvariantCulture));
				}

				if (IsEnabled(TraceOptions.Timestamp))
				{
					sb.AppendLine("Timestamp=" + eventCache.Timestamp);
				}

				if (IsEnabled(TraceOptions.Callstack))
				{
					sb.AppendLine("Callstack=" + eventCache.Callstack);
				}
			}
		}

		protected virtual bool IsEnabled(TraceOptions opts)
		{
			// True when any bit of opts is set in TraceOutputOptions; each call here passes a
			// single flag.
			return ((opts & TraceOutputOptions) != TraceOptions.None);
		}
	}
}
