/*
 * Reads a diagnostics zip archive and reports recent customer-facing issues. Each entry named like
 * ADResults/….json is deserialized as a list of suites, and their nodes are flattened. Each node
 * gets its suite's name, and a missing finish time is filled from the entry's timestamp. Only the
 * newest node per TextId is kept. Report then filters the nodes by age and by the Advertise flag.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using ICSharpCode.SharpZipLib.Zip;
using Newtonsoft.Json;
using ValteMex.Logging;
using ValteMex.Orion.ActiveDiagnostics.Contract.Results;

namespace ValteMex.Diagnostics.Model
{
	class DiagnosticsFileParser
	{
		/// <summary>
		/// IssuesAnalyzed is true when any node is within maxAgeInDays, even if none of them is
		/// advertised. Issues holds only the advertised ones.
		/// </summary>
		public class Report
		{
			public Report(IList<DiagnosticNode> allIssues, int maxAgeInDays)
			{
				var issues = allIssues.Where(n => n.IsActual(DateTime.Now, maxAgeInDays));
				IssuesAnalyzed = issues.Any();
				Issues = issues
					.Where(n => n.Advertise)
					.Select(n => new CustomerIssueModel(n))
					.ToList();
			}

			public bool IssuesAnalyzed { get; private set; }

			public IEnumerable<CustomerIssueModel> Issues { get; private set; }
		}

		private static readonly Log Log = new Log();

		/// <summary>
		/// The pattern is case-insensitive and unanchored, so it matches anywhere in the entry
		/// name; "x/ADResults/a.json.bak" matches too.
		/// </summary>
		private static readonly Regex diagnosticsResult = new Regex(@"ADResults[/\\].+\.json", RegexOptions.IgnoreCase | RegexOptions.Compiled);

		/// <summary>
		/// Returns null if anything fails along the way, such as a missing file, a bad archive or
		/// bad JSON, after logging the error.
		/// </summary>
		public static DiagnosticsFileParser.Report AnalyzeDiagnosticsFile(string archiveFilenameIn, int maxAgeInDays)
		{
			DiagnosticsFileParser.Report result = null;

			try
			{
				using (FileStream fs = File.OpenRead(archiveFilenameIn))
				using (ZipFile zf = new ZipFile(fs))
				{
					result = ReadZipFileContent(zf, maxAgeInDays);

					zf.Close();
				}

			}
			catch (Exception ex)
			{
				Log.Error("Error parsing diagnostics zip file", ex);
			}

			return result;
		}

		static Report ReadZipFileContent(ZipFile zipFile, int maxAgeInDays)
		{
			var issues = new Dictionary<string, DiagnosticNode>();

			foreach (ZipEntry zipEntry in zipFile)
			{
				if (zipEntry.IsFile && diagnosticsResult.IsMatch(zipEntry.Name))
				{
					foreach (var issue in GetIssues(zipFile, zipEntry))
					{
						ProcessIssue(issues, issue);
					}
				}
			}

			return new Report(issues.Values.ToList(), maxAgeInDays);
		}

		static IEnumerable<DiagnosticNode> GetIssues(ZipFile zipFile, ZipEntry zipEntry)
		{
			return GetSuites(zipFile.GetInputStream(zipEntry), zipEntry.DateTime)
				.Where(s => s.DiagnosticNodes != null)
				.SelectMany(s => s.DiagnosticNodes);
		}

		/// <summary>
		/// Keeps the node with the later FinishTime; on a tie, the first one seen stays. A null
		/// TextId makes the dictionary throw, which ends in a null report.
		/// </summary>
		static void ProcessIssue(Dictionary<string, DiagnosticNode> issues, DiagnosticNode issue)
		{
			DiagnosticNode possibleOlderIssue = null;
			if (!issues.TryGetValue(issue.TextId, out possibleOlderIssue))
			{
				issues.Add(issue.TextId, issue);
			}
			else if (possibleOlderIssue == null || possibleOlderIssue.FinishTime < issue.FinishTime)
			{
				issues[issue.TextId] = issue;
			}
		}

		static List<DiagnosticSuite> GetSuites(Stream stream, DateTime fallbackFinishTime)
		{
			List<DiagnosticSuite> nodes = null;
			JsonSerializer serializer = new JsonSerializer();
			using (StreamReader sr = new StreamReader(stream))
			using (JsonTextReader reader = new JsonTextReader(sr))
			{
				// JSON content of null deserializes to null and is replaced by an empty list.
				nodes = serializer.Deserialize<List<DiagnosticSuite>>(reader) ?? new List<DiagnosticSuite>();
			}

			SetMissingValuesToDiagnosticsResults(fallbackFinishTime, nodes);

			return nodes;
		}

		static void SetMissingValuesToDiagnosticsResults(DateTime fallbackFinishTime, List<DiagnosticSuite> suites)
		{
			foreach (var suite in suites)
			{
				if (suite.DiagnosticNodes != null)
				{
					foreach (var node in suite.DiagnosticNodes)
					{
						node.SuiteName = suite.DisplayName;
						// The default DateTime value marks a missing finish time, which is then
						// taken from the zip entry's timestamp.
						if (node.FinishTime == new DateTime())
						{
							node.FinishTime = fallbackFinishTime;
						}
					}
				}
			}
		}
	}
}
