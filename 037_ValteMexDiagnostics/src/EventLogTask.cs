using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;
using ValteMex.Logging;

namespace ValteMex.Diagnostics
{
    /// <summary>
    /// Stores the entries of the event log LogName written in the last Days days (7 when absent),
    /// newest first and at most MaxEntries of them (all when absent), as a CSV named OutputFile.
    /// </summary>
    class EventLogTask : Task
    {
        private static readonly Log log = new Log();

        private readonly string description;
        private readonly string outputFile;
        private readonly string logName;
        private readonly int days;
        private readonly int maxEntries;

        public EventLogTask(XmlNode node)
        {
            description = GetAttribute(node, "Description", false);
            outputFile = GetAttribute(node, "OutputFile", false);
            logName = GetAttribute(node, "LogName", false);
            if (!int.TryParse(GetAttribute(node, "Days", true), NumberStyles.Integer, CultureInfo.InvariantCulture, out days))
                days = 7;
            if (!int.TryParse(GetAttribute(node, "MaxEntries", true), NumberStyles.Integer, CultureInfo.InvariantCulture, out maxEntries))
                maxEntries = int.MaxValue;
        }

        public override string Description
        {
            get { return description; }
        }

        public override void Run(ZipOutputStream zipStream, IDictionary<string, string> dupWatcher)
        {
            if (!EventLog.Exists(logName))
            {
                log.WarnFormat("Event log '{0}' not found.", logName);
                return;
            }

            DateTime oldest = DateTime.Now.AddDays(-days);
            using (var eventLog = new EventLog(logName))
            using (var csv = new MemoryStream())
            {
                using (var csvFile = new StreamWriter(csv, Encoding.UTF8, 1024, true))
                {
                    csvFile.WriteLine("TimeGenerated,EntryType,Source,EventID,Message");
                    var entries = eventLog.Entries.Cast<EventLogEntry>()
                        .Where(e => e.TimeGenerated >= oldest)
                        .OrderByDescending(e => e.TimeGenerated)
                        .Take(maxEntries);
                    foreach (EventLogEntry entry in entries)
                    {
                        DiagnosticsHelper.AddCsvEntry(csvFile, entry.TimeGenerated.ToString("s", CultureInfo.InvariantCulture));
                        DiagnosticsHelper.AddCsvEntry(csvFile, entry.EntryType.ToString());
                        DiagnosticsHelper.AddCsvEntry(csvFile, entry.Source);
                        DiagnosticsHelper.AddCsvEntry(csvFile, entry.InstanceId.ToString(CultureInfo.InvariantCulture));
                        DiagnosticsHelper.AddCsvEntry(csvFile, entry.Message);
                        csvFile.WriteLine();
                    }
                }

                csv.Position = 0;
                AddStreamToZip(csv, outputFile, zipStream);
            }
        }
    }
}
