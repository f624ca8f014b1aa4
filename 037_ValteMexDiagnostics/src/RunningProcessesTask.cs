/*
 * Collects one row of Win32_Process properties for each running process through WMI. It adds the
 * process owner and a sampled CPU percentage to each row, then writes the rows into the
 * diagnostics zip once for each format named in OutputFormats. The constructor reads the task
 * settings from its XML node. Run gathers the rows once and passes the same list to Save for each
 * format. Save renders the rows into a temporary UTF-8 file with WriteTxt or WriteXml, copies that
 * file into the zip, and deletes it. During the first row, the properties field is narrowed in
 * place to the names that WMI supports, and later runs reuse the narrowed list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using ICSharpCode.SharpZipLib.Zip;
using ValteMex.Logging;

namespace ValteMex.Diagnostics
{
    /// <summary>
    /// GetProcessesInformation task of grab diagnostics report task.
    /// </summary>
    class RunningProcessesTask : Task
    {
        /// <summary>
        /// Static, so every instance of this task logs through the same logger.
        /// </summary>
        private static readonly Log log = new Log();

        private readonly string description;
        private readonly string outputFile;
        /// <summary>
        /// Comma-separated list such as "txt, xml". Run strips the spaces and lowercases the names
        /// before Save matches them.
        /// </summary>
        private readonly string outputFormats;
        /// <summary>
        /// Not readonly, because GetProcessesInformation replaces it with the subset that the first
        /// WMI object supports.
        /// </summary>
        private string[] properties;

        /// <summary>
        /// Create get processes information task.
        /// </summary>
        /// <param name="node">Task node in xml config file.</param>
        public RunningProcessesTask(XmlNode node)
        {
            // Description, OutputFile and OutputFormats are required, so a missing one makes
            // GetAttribute throw ArgumentException and the task is not created.
            description = GetAttribute(node, "Description", false);
            outputFile = GetAttribute(node, "OutputFile", false);
            outputFormats = GetAttribute(node, "OutputFormats", false);

            // Properties is optional. A missing attribute comes back as "", so the default list
            // below is used.
            string processProperties = GetAttribute(node, "Properties", true);
            if (string.IsNullOrEmpty(processProperties))
            {
                processProperties = "Caption,ProcessId,CommandLine,WorkingSetSize";
            }

            // Spaces are removed before splitting, so "Caption, ProcessId" gives
            // ["Caption","ProcessId"]. An empty entry from a trailing comma is not a WMI property,
            // so CheckProperties warns about it and drops it.
            properties = processProperties.Replace(" ", "").Split(',');
        }

        public override string Description
        {
            get { return description; }
        }

        public override void Run(ZipOutputStream zipStream, IDictionary<string, string> dupWatcher)
        {
            log.Debug("Getting processes information");
            // For example, " XML, txt" becomes ["xml","txt"].
            string[] formats = outputFormats.Replace(" ", "").ToLower().Split(',');

            // Only a failure while gathering reaches this catch, because Save handles its own
            // errors. In that case no file is written for any format.
            try
            {
                List<ProcessInfo> info = GetProcessesInformation();

                // Perform save operation on each formats:
                foreach (var format in formats)
                {
                    // Each format is saved separately, so a failure in one format does not stop
                    // the others.
                    Save(info, format, zipStream);
                }
            }
            catch (Exception ex)
            {
                log.Error("Failed to get processes information", ex);
            }
        }

        private void Save(List<ProcessInfo> info, string format, ZipOutputStream zipStream)
        {
            string tempFile = null;
            try
            {
                // Save data in temporary file in Txt or Xml format:
                tempFile = tempFile = Path.GetTempFileName();
                // The writer is disposed when the switch ends, which flushes the text to disk
                // before AddFileToZip reads the temporary file.
                using (var file = new StreamWriter(File.Open(tempFile, FileMode.OpenOrCreate), Encoding.UTF8))
                    switch (format)
                    {
                    case "xml":
                        WriteXml(info, file);
                        break;
                    case "txt":
                        WriteTxt(info, file);
                        break;
                    default:
                        log.Warn(string.Format("Unknown storage format {0} in get processes information task", format));
                        break;
                    }

                // Add temporary file to output zip file:
                AddFileToZip(tempFile, outputFile + "." + format, zipStream);
            }
            catch (Exception ex)
            {
                log.Error(string.Format("Failed to save processes information in {0} format", format), ex);
            }
            finally
            {
                // Runs whether writing or zipping failed, so each format cleans up its own
                // temporary file.
                TryDeleteTempFile(tempFile);
            }
        }

        private void TryDeleteTempFile(string tempFileName)
        {
            try
            {
                // tempFile is still null when GetTempFileName itself threw, and then there is
                // nothing to delete.
                if (tempFileName != null)
                    File.Delete(tempFileName);
            }
            catch
            {
                // Temporary file will be remove by system later
                log.Warn("Can't delete temporary file in get processes information task");
            }
        }

        private void WriteTxt(List<ProcessInfo> info, StreamWriter file)
        {
            // With no processes the file stays empty and has no header row.
            if (info.Count <= 0) return;
            var first = info.First();
            // Each column width starts at the length of its header, taken from the first row's
            // keys, and grows to the longest value in that column.
            Dictionary<string, int> columns =
                first.ToDictionary(o => o.Key, o => o.Key.Length);
            foreach (var processInfo in info)
            {
                foreach (string key in processInfo.Keys)
                {
                    columns[key] = Math.Max(columns[key], processInfo[key].Length);
                }
            }

            // The doubled braces produce one composite-format item per column. For column 0 with
            // width 12 this appends "{0,-12}  ", a left-aligned field of 12 characters followed by
            // two spaces.
            string format = "{{{0},-{1}}}  ";

            StringBuilder builder = new StringBuilder();
            int num = 0;
            foreach (var kvp in columns)
            {
                builder.AppendFormat(format, num++, kvp.Value);
            }

            string tmp = builder.ToString();
            // The same template formats the header row, the dash row and every data row. The
            // positional items rely on each row's Values coming in the same order as the first
            // row's Keys.
            file.WriteLine(tmp, first.Keys.ToArray());
            // The dash row under the header is exactly as wide as each column.
            file.WriteLine(tmp, columns.Select(c => new string('-', c.Value)).ToArray());
            foreach (var result in info)
            {
                file.WriteLine(tmp, result.Values.ToArray());
            }
        }

        private void WriteXml(List<ProcessInfo> info, StreamWriter file)
        {

            // Each row becomes a Process element whose child elements are named after the property
            // keys and hold the text values, for example <Process><Caption>x</Caption>…</Process>.
            XElement elements = new XElement("Processes",
                from s in info
                select new XElement("Process",
                                    from x in s
                                    select new XElement(x.Key, x.Value)));

            elements.Save(file);
        }

        /// <summary>
        /// Get processes information.
        /// </summary>
        /// <returns>List of processes information.</returns>
        private List<ProcessInfo> GetProcessesInformation()
        {
            List<ProcessInfo> result = new List<ProcessInfo>();
            // Every Win32_Process property is fetched, and the loop below picks out the configured
            // subset.
            string queryString = @"SELECT * FROM Win32_Process";
            using (var searcher = new ManagementObjectSearcher(queryString))
            {
                bool firstRun = true;
                var mos = searcher.Get();
                foreach (var mo in mos)
                {
                    // The property check runs only on the first object, and the narrowed list is
                    // used for every later object.
                    if (firstRun)
                    {
                        // Check processes properties:
                        properties = CheckProperties(mo, properties, "Win32_Process");
                    }

                    // Get process information:
                    ProcessInfo info = new ProcessInfo();
                    foreach (string prop in properties)
                    {
                        // A null WMI value becomes an empty string, so every row has a value for
                        // every column.
                        string value = mo[prop] == null ? "" : mo[prop].ToString();
                        info.Add(prop, value);
                    }

                    //Add process owner
                    info.Add("ProcessOwner", GetProcessOwner(mo));

                    firstRun = false;
                    // ProcessId must survive the property check, because it is parsed here;
                    // without it an exception ends the gathering, and Run logs it. Each CPU sample
                    // sleeps for one second, so gathering takes at least one second per process.
                    info.Add("CPUUsage", GetProcessesCPUUsage(int.Parse(info["ProcessId"])).ToString());

                    result.Add(info);
                }
            }

            return result;
        }

        public string GetProcessOwner(ManagementBaseObject process)
        {
            try
            {
                ManagementBaseObject outParameter = ((ManagementObject)process).InvokeMethod("GetOwner", null, null);
                if (outParameter != null && outParameter["Domain"] != null && outParameter["User"] != null)
                {
                    return string.Format("{0}\\{1}", outParameter["Domain"], outParameter["User"]);
                }
                return string.Empty;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Get value of required attribute from XML node.
        /// </summary>
        /// <param name="configuration">Xml configuration node.</param>
        /// <param name="attributeName">Attribute name.</param>
        /// <param name="optional">Flag indicate that attribute is optional.</param>
        /// <returns>Attribute value.</returns>
        protected string GetAttribute(XmlNode configuration, string attributeName, bool optional)
        {
            XmlAttribute attribute = configuration.Attributes[attributeName];
            if (attribute == null)
            {
                if (!optional)
                {
                    // The exception's parameter name is set to the missing attribute's name.
                    throw new ArgumentException("Missing required XML attribute.", attributeName);
                }
                return "";
            }

            return attribute.Value;
        }

        /// <summary>
        /// Except and Intersect are set operations, so duplicate names collapse and each unknown
        /// name is warned about once. The result keeps the configured order. For example,
        /// ["Caption","Foo","Caption"] with Foo unknown logs Foo and returns ["Caption"].
        /// </summary>
        private string[] CheckProperties(ManagementBaseObject mo, string[] props, string context)
        {
            string[] avail = mo.Properties.OfType<PropertyData>().Select(o => o.Name).ToArray();
            foreach (var p in props.Except(avail))
            {
                log.Warn(string.Format("Unknown {0} property {1} in get services information task", context, p));
            }
            
            string[] result = props.Intersect(avail).ToArray();
            return result;
        }

        /// <summary>
        /// Finds the Process performance-counter instance for a process id. Processes that share an
        /// executable name have instance names that start with that name, so the method accepts
        /// only the instance whose "ID Process" counter equals id. If no instance matches, it falls
        /// back to the plain process name.
        /// </summary>
        private static string GetProcessInstanceName(int id)
        {
            // Throws when no process has this id, and GetProcessesCPUUsage catches that case.
            string processName = System.Diagnostics.Process.GetProcessById(id).ProcessName;
            PerformanceCounterCategory category = new PerformanceCounterCategory("Process");
            foreach (string instance in category.GetInstanceNames())
            {
                // The prefix test avoids opening a counter for instances that belong to other
                // executables.
                if (!instance.StartsWith(processName, StringComparison.OrdinalIgnoreCase))
                    continue;
                try
                {
                    using (PerformanceCounter idCounter = new PerformanceCounter("Process", "ID Process", instance, true))
                    {
                        // The read-only "ID Process" counter's raw value is the id of the process
                        // behind that instance.
                        if ((int)idCounter.RawValue == id)
                            return instance;
                    }
                }
                catch (InvalidOperationException)
                {
                    // Instance vanished while scanning; try the next one.
                }
            }
            return processName;
        }

        public float GetProcessesCPUUsage(int id)
        {
            try
            {
                // The counter instance is the one whose "ID Process" value matches this id, so
                // processes sharing a name each read their own instance.
                PerformanceCounter pc = new PerformanceCounter("Process", "% Processor Time", GetProcessInstanceName(id));
                // A new counter's first NextValue has no earlier sample to compare with, so it is
                // discarded. The second reading, taken one second later, gives the average over
                // that interval.
                float result = pc.NextValue();
                System.Threading.Thread.Sleep(1000);
                // % Processor Time is summed over all cores, so dividing by the core count scales
                // it to the whole machine: 150 on 4 cores gives 37.5.
                result = pc.NextValue() / Environment.ProcessorCount;
                return result;
            }
            catch (Exception)
            {
                log.Error(string.Format("Failed to get CPU usage of {0}", id));
                // Any failure, such as a process that has exited or a missing counter instance, is
                // reported as 0 CPU usage.
                return 0;
            }
        }
    }
}
