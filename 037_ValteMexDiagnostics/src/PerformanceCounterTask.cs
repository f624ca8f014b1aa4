/*
 * Collects performance-counter samples into one CSV entry of the zip. The constructor reads the
 * counter list and sample count from the task element. Run opens every counter, records the ones
 * that fail to open as error rows, then writes one row per open counter each second for the
 * requested number of samples. Finally it disposes the counters and adds the buffered CSV to the
 * zip under OutputFile.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;
using ValteMex.Logging;

namespace ValteMex.Diagnostics
{
    /// <summary>
    /// Samples the counters of the task element's Counter children (Category, Name, optional
    /// Instance) Samples times (1 when absent) a second apart, and stores the values as a CSV
    /// named OutputFile. A counter that can't be read is written with its error.
    /// </summary>
    class PerformanceCounterTask : Task
    {
        private static readonly Log log = new Log();

        private readonly string description;
        private readonly string outputFile;
        private readonly int samples;
        /// <summary>
        /// Each entry holds Category, Name and Instance, in that order, as read from one Counter
        /// child.
        /// </summary>
        private readonly List<string[]> counters = new List<string[]>();

        public PerformanceCounterTask(XmlNode node)
        {
            description = GetAttribute(node, "Description", false);
            outputFile = GetAttribute(node, "OutputFile", false);
            // Only a missing or unparsable value falls back to 1; an explicit 0 or a negative
            // number parses, so no sample rows are written.
            if (!int.TryParse(GetAttribute(node, "Samples", true), NumberStyles.Integer, CultureInfo.InvariantCulture, out samples))
                samples = 1;

            foreach (XmlNode counter in node.SelectNodes("Counter"))
            {
                counters.Add(new[] { GetAttribute(counter, "Category", false), GetAttribute(counter, "Name", false), GetAttribute(counter, "Instance", true) });
            }
        }

        public override string Description
        {
            get { return description; }
        }

        public override void Run(ZipOutputStream zipStream, IDictionary<string, string> dupWatcher)
        {
            var performanceCounters = new List<System.Diagnostics.PerformanceCounter>();
            using (var csv = new MemoryStream())
            {
                // leaveOpen is true so the MemoryStream stays usable after the writer is disposed;
                // disposing it flushes the buffered text first.
                using (var csvFile = new StreamWriter(csv, Encoding.UTF8, 1024, true))
                {
                    csvFile.WriteLine("Time,Category,Counter,Instance,Value");
                    try
                    {
                        foreach (var counter in counters)
                        {
                            try
                            {
                                // The last argument opens the counter read-only.
                                var performanceCounter = new System.Diagnostics.PerformanceCounter(counter[0], counter[1], counter[2], true);
                                // A rate counter gives its first real value on the second read.
                                performanceCounter.NextValue();
                                performanceCounters.Add(performanceCounter);
                            }
                            catch (Exception ex)
                            {
                                log.Warn(string.Format("Unable to open counter {0}\\{1}({2})", counter[0], counter[1], counter[2]), ex);
                                // The error row has the exception message in the Value column and
                                // comes before all sample rows.
                                WriteRow(csvFile, counter[0], counter[1], counter[2], ex.Message);
                            }
                        }

                        // The loop ends at once when no counter opened. For example, Samples 3
                        // with two open counters writes six rows and takes about three seconds.
                        for (int i = 0; i < samples && performanceCounters.Any(); i++)
                        {
                            Thread.Sleep(1000);
                            foreach (var performanceCounter in performanceCounters)
                            {
                                WriteRow(csvFile, performanceCounter.CategoryName, performanceCounter.CounterName, performanceCounter.InstanceName, performanceCounter.NextValue().ToString(CultureInfo.InvariantCulture));
                            }
                        }
                    }
                    finally
                    {
                        // Counters are disposed even when writing a row throws.
                        performanceCounters.ForEach(c => c.Dispose());
                    }
                }

                // The stream is rewound after the writer flushed, so AddStreamToZip reads the CSV
                // from its start.
                csv.Position = 0;
                AddStreamToZip(csv, outputFile, zipStream);
            }
        }

        private static void WriteRow(StreamWriter csvFile, string category, string counter, string instance, string value)
        {
            // Local time in the sortable "s" format, with no time zone.
            DiagnosticsHelper.AddCsvEntry(csvFile, DateTime.Now.ToString("s", CultureInfo.InvariantCulture));
            DiagnosticsHelper.AddCsvEntry(csvFile, category);
            DiagnosticsHelper.AddCsvEntry(csvFile, counter);
            DiagnosticsHelper.AddCsvEntry(csvFile, instance);
            DiagnosticsHelper.AddCsvEntry(csvFile, value);
            csvFile.WriteLine();
        }
    }
}
