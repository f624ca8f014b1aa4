using System;
using ValteMex.Orion.Discovery.Contract.Enums;

namespace ValteMex.Orion.Discovery.Contract
{
	public class ActivityResultBase
	{
		public Type ActivityType { get; set; }
		public DiscoveryOutcome Outcome { get; set; }
		public String Message { get; set; }

		/// <summary>
		/// Optional indication that the result execution time. If not supported, <see cref="ExecutionTime"/> will hold the <see cref="TimeSpan.Zero"/> value.
		/// </summary>
		public TimeSpan ExecutionTime { get; set; }

		/// <summary>
		/// These defaults mean "not run yet": Outcome is NotStarted, with no type, no message and
		/// zero time. Activity.GetBasicResult sets all four.
		/// </summary>
		public ActivityResultBase()
		{
			ActivityType = null;
			Outcome = DiscoveryOutcome.NotStarted;
			Message = null;
			ExecutionTime = TimeSpan.Zero;
		}
	}
}
