/*
 * Decides per string key whether logging is due, exposing the suppression duration.
 */
using System;
using System.Collections.Concurrent;

namespace ValteMex.JobEngine.Diagnostics
{
	public interface ILoggingSupressionChecker
	{
		bool IsTimeToLog(string key);
		
		TimeSpan SupressionDuration { get; }
	}
}
