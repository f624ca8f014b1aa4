using log4net;

namespace ValteMex.Logging.Ext.EventID
{
	/// <summary>
	/// This interface supports logging of events wit EventID more.
	/// </summary>
	public interface IEventIDLog : ILog
	{
		/// <summary>
		/// Логировать событие с уровнем <c>DEBUG</c>.
		/// </summary>
		/// <param name="eventId">Event Identifier.</param>
		/// <param name="message">The message.</param>
		void Debug(int eventId, object message);

		/// <summary>
		/// Логировать событие с уровнем <c>DEBUG</c>.
		/// </summary>
		/// <param name="eventId">Event Identifier.</param>
		/// <param name="message">The message.</param>
		/// <param name="exception">Exception object.</param>
		void Debug(int eventId, object message, System.Exception exception);

		/// <summary>
		/// Логировать событие с уровнем <c>INFO</c>.
		/// </summary>
		/// <param name="eventId">Event Identifier.</param>
		/// <param name="message">The message.</param>
		void Info(int eventId, object message);

		/// <summary>
		/// Логировать событие с уровнем <c>INFO</c>.
		/// </summary>
		/// <param name="eventId">Event Identifier.</param>
		/// <param name="message">The message.</param>
		/// <param name="exception">Exception object.</param>
		void Info(int eventId, object message, System.Exception exception);

		/// <summary>
		/// Логировать событие с уровнем <c>WARN</c>.
		/// </summary>
		/// <param name="eventId">Event Identifier.</param>
		/// <param name="message">The message.</param>
		void Warn(int eventId, object message);

		/// <summary>
		/// Логировать событие с уровнем <c>WARN</c>.
		/// </summary>
		/// <param name="eventId">Event Identifier.</param>
		/// <param name="message">The message.</param>
		/// <param name="exception">Exception object.</param>
		void Warn(int eventId, object message, System.Exception exception);

		/// <summary>
		/// Логировать событие с уровнем <c>ERROR</c>.
		/// </summary>
		/// <param name="eventId">Event Identifier.</param>
		/// <param name="message">The message.</param>
		void Error(int eventId, object message);

		/// <summary>
		/// Логировать событие с уровнем <c>ERROR</c>.
		/// </summary>
		/// <param name="eventId">Event Identifier.</param>
		/// <param name="message">The message.</param>
		/// <param name="exception">Exception object.</param>
		void Error(int eventId, object message, System.Exception exception);

		/// <summary>
		/// Логировать событие с уровнем <c>FATAL</c>.
		/// </summary>
		/// <param name="eventId">Event Identifier.</param>
		/// <param name="message">The message.</param>
		void Fatal(int eventId, object message);

		/// <summary>
		/// Логировать событие с уровнем <c>FATAL</c>.
		/// </summary>
		/// <param name="eventId">Event Identifier.</param>
		/// <param name="message">The message.</param>
		/// <param name="exception">Exception object.</param>
		void Fatal(int eventId, object message, System.Exception exception);


		/// <summary>
		/// Verbose logging for the current <see cref="ILog"/>.
		/// </summary>
		/// <param name="eventId">Event Identifier.</param>
		/// <param name="message">The message.</param>
		void Verbose(int eventId, object message);

		/// <summary>
		/// Verbose logging for the current <see cref="ILog"/>.
		/// </summary>
		/// <param name="eventId">Event Identifier.</param>
		/// <param name="message">The message.</param>
		/// <param name="exception">Exception object.</param>
		void Verbose(int eventId, object message, System.Exception exception);

		/// <summary>
		/// Checks if this logger is enabled for the <see cref="Level.Verbose"/> level.
		/// </summary>

		bool IsVerboseEnabled { get; }

		/// <summary>
		/// Trace logging for the current <see cref="ILog"/>.
		/// </summary>
		/// <param name="eventId">Event Identifier.</param>
		/// <param name="message">The message.</param>
		void Trace(int eventId, object message);

		/// <summary>
		/// Trace logging for the current <see cref="ILog"/>.
		/// </summary>
		/// <param name="eventId">Event Identifier.</param>
		/// <param name="message">The message.</param>
		/// <param name="exception">Exception object.</param>
		void Trace(int eventId, object message, System.Exception exception);

		/// <summary>
		/// Checks if this logger is enabled for the <see cref="Level.Trace"/> level.
		/// </summary>

		bool IsTraceEnabled { get; }
	}
}
