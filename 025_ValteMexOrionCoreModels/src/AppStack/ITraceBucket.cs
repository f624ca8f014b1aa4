using System;
using System.Collections.Generic;

namespace ValteMex.Orion.Core.Models.AppStack
{
	public interface ITraceBucket
	{
		/// <summary>
		/// Gets trace journal
		/// </summary>
		IEnumerable<TraceEntry> Journal { get; }

		/// <summary>
		/// Custom UUID for tracing.
		/// </summary>
		Guid Uuid { get; set; }

		/// <summary>
		/// Gets or sets a trace level for bucket.
		/// </summary>
		int TraceLevel { get; set; }

		/// <summary>
		/// Registers Trace exec
		/// </summary>
		/// <param name="getDetails">Optional parameter, specifies getter for details</param>
		TraceInstance Trace(string category, string message, int level = 0, Func<string> getDetails = null);

		/// <summary>
		/// Overload without a category. level and getDetails have the same defaults as the
		/// categorised overload.
		/// </summary>
		TraceInstance Trace(string message, int level = 0, Func<string> getDetails = null);

		/// <summary>
		/// Inserts traces into the collection directly.
		/// </summary>
		void InsertRange(IEnumerable<TraceEntry> traces);

		/// <summary>
		/// Resets the state of the bucket
		/// </summary>
		void Reset();
	}
}
