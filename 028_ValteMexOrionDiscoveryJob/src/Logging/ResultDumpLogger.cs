/*
 * Writes a debug-level text dump of a finished discovery run: a header, then for each endpoint its
 * protocols, features, and each activity's phase, outcome, time and message. It follows with the
 * 100 longest activities and every activity that ended in error. Indentation lives in an instance
 * counter that blocks raise and lower, and each line gets three spaces per level. Activities are
 * gathered into a list during the endpoint pass so both summaries can be sorted without walking
 * the run again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using ValteMex.Orion.Discovery.Contract;
using ValteMex.Orion.Discovery.Contract.Protocols;
using ValteMex.Orion.Discovery.Contract.Features;
using System.Diagnostics;
using ValteMex.Logging;
using ValteMex.Orion.Core.Models.Discovery;

namespace ValteMex.Orion.Discovery.Job.Logging
{
	public class ResultDumpLogger
	{
		const int TOP_LONGEST_ACTIVITIES_COUNT = 100;

		/// <summary>
		/// Current nesting depth, shared by every helper on this instance.
		/// </summary>
		int identCount = 0;
		static readonly Log log = new Log();

		public void DumpDiscoveryResult(Contract.DiscoveryRun run, DiscoveryJobContext jobContext)
		{
			if (run == null)
			{
				throw new ArgumentNullException("run");
			}
			var activities = new List<ActivityInfo>();

			// Starts from depth zero so that nesting left on this instance by an earlier dump
			// doesn't shift the new output.
			ResetIdent();
			LogLine("---------------- DISCOVERY RUN [{0}] Profile: {1} Engine {2} ---------------------------", DateTime.Now, jobContext.ProfileId, jobContext.EngineId);
			LogLine("Discovery start time: {0}", run.StartTime);
			LogLine("Discovery last for: {0}", run.Elapsed);
			LogLine("Endpoints discovered: {0}", run.Endpoints.Count);
			BlockBegin();
			foreach (var discoveredEndpoint in run.Endpoints)
			{
				// Single-argument calls bind to the plain-string overload, so names containing
				// braces aren't parsed as format strings and can't throw FormatException.
				LogLine("");
				LogLine("Name [{0}], IP [{1}], Hostname [{2}]", discoveredEndpoint.Name, discoveredEndpoint.IPAddress, discoveredEndpoint.Hostname);
				LogLine("with {0} activity results, {1} protocols and {2} features",
					discoveredEndpoint.ActivityResults.Count, discoveredEndpoint.Protocols.Count, discoveredEndpoint.Features.Count);

				LogLine("Discovered Protocols:");
				BlockBegin();
				foreach (DiscoveredProtocolContextBase protocol in discoveredEndpoint.Protocols)
				{
					LogLine(protocol.ElementName);
				}
				BlockEnd();
				LogLine("Discovered Features:");
				BlockBegin();
				foreach (DiscoveredFeatureBase feature in discoveredEndpoint.Features)
				{
					var t = feature.ToString();
					// object.ToString defaults to the type's full name, so extra text is shown
					// beside the name only when a feature overrides it with something different.
					if (t != feature.GetType().ToString())
					{
						LogLine("{0} [{1}]", feature.ElementName, t);
					}
					else
					{
						LogLine(feature.ElementName);
					}
				}

				BlockEnd();

				LogLine("Activity flow:");
				BlockBegin();
				foreach (Contract.ActivityResultBase activity in discoveredEndpoint.ActivityResults)
				{
					LogLine("{0} {1} - {2} ({3}): [{4}]",
					        GetPhaseName(activity.ActivityType),
					        activity.ActivityType.Name,
					        activity.Outcome,
					        FormatTimeSpan(activity.ExecutionTime),
					        activity.Message);

					// Each activity is kept with its endpoint's IP because the summaries below
					// lose the per-endpoint grouping.
					activities.Add(new ActivityInfo()
					{
						ActivityResult = activity,
						IP = discoveredEndpoint.IPAddress,
						ExecutionTime = activity.ExecutionTime
					});
				}
				BlockEnd();
			}
			BlockEnd();

			DumpLongestActivities(activities);

			DumpActivitiesEndingWithError(activities);
		}

		private void DumpLongestActivities(List<ActivityInfo> activities)
		{
			BlockBegin();
			LogLine("");
			LogLine("TOP {0} longest activities by execution time:", TOP_LONGEST_ACTIVITIES_COUNT);
			BlockBegin();

			var count = 0;
			foreach (var activeResult in activities.OrderByDescending(a => a.ExecutionTime))
			{
				// The count rises before the test, so exactly the first 100 by descending time are
				// printed; with 150 activities, the 101st breaks the loop.
				count++;
				if (count > TOP_LONGEST_ACTIVITIES_COUNT)
					break;

				LogLine("({0}) IP {1} : {2} {3} - {4}: [{5}]",
					FormatTimeSpan(activeResult.ActivityResult.ExecutionTime),
					activeResult.IP,
					GetPhaseName(activeResult.ActivityResult.ActivityType),
					activeResult.ActivityResult.ActivityType,
					activeResult.ActivityResult.Outcome,
					activeResult.ActivityResult.Message);
			}
			BlockEnd();
		}

		private void DumpActivitiesEndingWithError(List<ActivityInfo> activities)
		{
			BlockBegin();
			LogLine("");
			LogLine("Activities that ends up with error:");
			BlockBegin();


			// This list has no limit: every error is listed, longest first.
			foreach (var activeResult in activities.Where(ac => ac.ActivityResult.Outcome == Contract.Enums.DiscoveryOutcome.Error).OrderByDescending(a => a.ExecutionTime))
			{
				LogLine("({0}) IP {1} : {2} {3} - {4}: [{5}]",
				        FormatTimeSpan(activeResult.ActivityResult.ExecutionTime),
				        activeResult.IP,
				        GetPhaseName(activeResult.ActivityResult.ActivityType),
				        activeResult.ActivityResult.ActivityType,
				        activeResult.ActivityResult.Outcome,
				        activeResult.ActivityResult.Message
				       );
			}
			BlockEnd();
		}

		string FormatTimeSpan(TimeSpan ts)
		{
			// The custom numeric format pads the integer part to three digits, rounds to two
			// decimals and appends a literal s, so 3.456 s gives 003.46s and 1234.5 s gives
			// 1234.50s.
			return string.Format("{0:000.00s}", ts.TotalSeconds);
		}

		void ResetIdent()
		{
			identCount = 0;
		}

		void BlockBegin()
		{
			identCount++;
		}

		void BlockEnd()
		{
			// The guard keeps depth from going negative if ends outnumber begins.
			if (identCount > 0)
			{
				identCount--;
			}
		}

		void LogLine(string messageFormat, params object[] args)
		{
			LogLine(string.Format(messageFormat, args));
		}

		void LogLine(string message)
		{
			StringBuilder line = new StringBuilder();
			// For example, depth 2 prefixes six spaces.
			for (int i = 0; i < identCount; i++)
			{
				line.Append("   ");
			}
			line.Append(message);
			log.Debug(line.ToString());
		}

		static string GetPhaseName(Type t)
		{
			// Checks run in order and the first match wins, so a type assignable to several of
			// these bases gets the earliest letter; I, P and D tag inventory steps,
			// post-processing tasks and other activities.
			if (typeof(Contract.Inventory.InventoryStep).IsAssignableFrom(t))
			{
				return "I";
			}
			if (typeof(Contract.PostProcessing.PostProcessingTask).IsAssignableFrom(t))
			{
				return "P";
			}
			if (typeof(Contract.Activity).IsAssignableFrom(t))
			{
				return "D";
			}
			return "Unknown";
		}
	}
}
