/*
 * Decides per key whether a message may be logged now. When it may, the next allowed time for that
 * key is pushed out by the suppression duration, and calls before that time return false. A zero
 * duration, or a null or empty key, always returns true. All state is guarded by syncRoot, and
 * expired keys are removed once the cleanup interval has passed.
 */
using System;
using System.Collections.Generic;

namespace ValteMex.JobEngine.Diagnostics
{
	public class LoggingSupressionChecker : ILoggingSupressionChecker
	{
		private readonly TimeSpan supressionDuration;
		private readonly Dictionary<string, DateTime> supressionTimestamps;
		private readonly object syncRoot = new object();

		/// <summary>
		/// Starts at the creation time, so the first check made after that time runs a cleanup.
		/// </summary>
		private DateTime nextCleanup = DateTime.UtcNow;
		private TimeSpan suppressionCleanupInterval;

		public LoggingSupressionChecker(TimeSpan supressionDuration, TimeSpan suppressionCleanupInterval)
		{
			this.supressionTimestamps = new Dictionary<string, DateTime>();
			this.supressionDuration = supressionDuration;
			this.suppressionCleanupInterval = suppressionCleanupInterval;
		}

		public bool IsTimeToLog(string key)
		{
			if (supressionDuration == TimeSpan.Zero) return true;
			if (string.IsNullOrEmpty(key)) return true;

			lock (this.syncRoot) {
				if (this.nextCleanup < DateTime.UtcNow) {
					this.CleanupOldMessages();
				}

				DateTime nextLoggingTimeStamp;
				if (!this.supressionTimestamps.TryGetValue(key, out nextLoggingTimeStamp)) {
					nextLoggingTimeStamp = DateTime.UtcNow;
				}

				// With a 5 minute duration, a first call at t=0 returns true and stores t=5. A
				// call at t=3 returns false, and a call at t=5 returns true again.
				if (nextLoggingTimeStamp <= DateTime.UtcNow) {
					nextLoggingTimeStamp = DateTime.UtcNow + supressionDuration;
					this.supressionTimestamps[key] = nextLoggingTimeStamp;
					return true;
				}

				return false;
			}
		}

		public TimeSpan SupressionDuration
		{
			get { return this.supressionDuration; }
		}

		/// <summary>
		/// Keys whose allowed time has passed are collected first and removed afterwards, because a
		/// Dictionary cannot be changed while it is being enumerated.
		/// </summary>
		private void CleanupOldMessages()
		{
			var keysToRemove = new List<string>();
			var now = DateTime.UtcNow;
			foreach (var suppression in this.supressionTimestamps)
			{
				if (suppression.Value < now)
				{
					keysToRemove.Add(suppression.Key);
				}
			}

			keysToRemove.ForEach(key => this.supressionTimestamps.Remove(key));

			this.nextCleanup = DateTime.UtcNow.Add(suppressionCleanupInterval); 
		}
	}
}
