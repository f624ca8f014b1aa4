/*
 * Gathers one row for each Windows service from WMI Win32_Service. Each row is extended with
 * properties and the owner of the process that hosts the service, VirtualSize is converted to
 * megabytes, and the rows are written into the diagnostics zip in each configured format. For each
 * service, GetServicesInformation calls GetServiceProcessInformation, which runs a Win32_Process
 * query by process id. CheckProperties narrows both property lists in place while the first row is
 * built, so later rows and later runs use only names that WMI supports. Save, WriteTxt and
 * WriteXml render the rows through a temporary file and add that file to the zip.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Management;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using ICSharpCode.SharpZipLib.Zip;
using ValteMex.Logging;
using System.Linq;

namespace ValteMex.Diagnostics
{
    /// <summary>
    /// GetServicesInformation task of grab diagnostics report task.
    /// </summary>
    class ServicesInfoTask : Task
    {
        private static readonly Log log = new Log();

        private readonly string description;
        private readonly string outputFile;
        private readonly string outputFormats;
        /// <summary>
        /// Win32_Service property names. They are narrowed while the first row is built.
        /// </summary>
        private string[] serviceProps;
        /// <summary>
        /// Win32_Process property names appended to each service row. They are narrowed only when
        /// the first row's process query finds a process.
        /// </summary>
        private string[] processProps;

        /// <summary>
        /// Create get services information task.
        /// </summary>
        /// <param name="node">Task node in xml config file.</param>
        public ServicesInfoTask(XmlNode node)
        {
            // Description, OutputFile and OutputFormats are required, so a missing one makes
            // GetAttribute throw and the task is not created.
            description = GetAttribute(node, "Description", false);
            outputFile = GetAttribute(node, "OutputFile", false);
            outputFormats = GetAttribute(node, "OutputFormats", false);
            
            // ServiceProps is optional. An absent or empty attribute falls back to the default
            // list.
            string serviceProperties = GetAttribute(node, "ServiceProps", true);
            if (string.IsNullOrEmpty(serviceProperties))
            {
                serviceProperties = "Name,ProcessId,StartName,State,Status";
            }
            
            serviceProps = serviceProperties.Replace(" ", "").Split(',');

            // ProcessProps is optional too, and it defaults to VirtualSize alone.
            string processProperties = GetAttribute(node, "ProcessProps", true);
            if (string.IsNullOrEmpty(processProperties))
            {
                processProperties = "VirtualSize";
            }
           
            // Spaces are removed first, so "VirtualSize, WorkingSetSize" gives two names.
            processProps = processProperties.Replace(" ", "").Split(',');
        }

        public override string Description
        {
            get { return description; }
        }

        public override void Run(ZipOutputStream zipStream, IDictionary<string, string> dupWatcher)
        {
            log.Debug("Getting services information");
            string[] formats = outputFormats.Replace(" ", "").ToLower().Split(',');
            
            try
            {
                List<ServiceInfo> info = GetServicesInformation();

                foreach (ServiceInfo service in info)
                {
                    try
                    {
                        // ContainsKey matters because VirtualSize may not be configured, or
                        // CheckProperties may have removed it.
                        if (service.ContainsKey("VirtualSize") && !string.IsNullOrEmpty(service["VirtualSize"]))
                        {
                            // 2 << 19 is 1,048,576, so bytes become whole megabytes with
                            // truncation: 209,715,200 gives "200 MB", and 1,000,000 gives "0 MB".
                            // A value that fails to parse is logged and left unchanged, and the
                            // other rows are still converted.
                            service["VirtualSize"] = string.Format("{0} MB", long.Parse(service["VirtualSize"]) / (2 << 19));
                        }
                    }
                    catch (Exception ex)
                    {
                        log.Error("Failed to convert virtual size to megabytes", ex);
                    }
                }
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
                log.Error("Failed to get services information", ex);
            }
        }

        private void Save(List<ServiceInfo> info, string format, ZipOutputStream zipStream)
        {
            string tempFile = null;
            try
            {
                // Save data in temporary file in Txt or Xml format:
                tempFile = tempFile = Path.GetTempFileName();
                // Disposing the writer at the end of the switch flushes the text before the
                // temporary file is added to the zip.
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
                        log.Warn(string.Format("Unknown storage format {0} in get services information task", format));
                        break;
                    }

                // Add temporary file to output zip file:
                AddFileToZip(tempFile, outputFile + "." + format, zipStream);
            }
            catch (Exception ex)
            {
                log.Error(string.Format("Failed to save services information in {0} format", format), ex);
            }
            finally
            {
                // Runs in the finally block, so the temporary file is removed whether writing or
                // zipping failed.
                try
                {
                    if (tempFile != null)
                        File.Delete(tempFile);
                }
                catch
                {
                    // Temporary file will be remove by system later
                    log.Warn("Can't delete temporary file in get services information task");
                }
            }
        }

        private void WriteTxt(List<ServiceInfo> info, StreamWriter file)
        {
            // With no services the file stays empty and has no header row.
            if (info.Count <= 0) return;
            var first = info.First();
            Dictionary<string, int> columns =
                first.ToDictionary(o => o.Key, o => o.Key.Length);
            foreach (var serviceInfo in info)
            {
                foreach (string key in serviceInfo.Keys)
                {
                    columns[key] = Math.Max(columns[key], serviceInfo[key].Length);
                }
            }

            // For column 2 with width 8 this appends "{2,-8}  ", a left-aligned field of 8
            // characters followed by two spaces.
            string format = "{{{0},-{1}}}  ";

            StringBuilder builder = new StringBuilder();
            int num = 0;
            foreach (var kvp in columns)
            {
                builder.AppendFormat(format, num++, kvp.Value);
            }

            string tmp = builder.ToString();
            // The positional items rely on each row's Values coming in the same order as the first
            // row's Keys.
            file.WriteLine(tmp, first.Keys.ToArray());
            file.WriteLine(tmp, columns.Select(c => new string('-', c.Value)).ToArray());
            foreach (var result in info)
            {
                file.WriteLine(tmp, result.Values.ToArray());
            }
        }

        private void WriteXml(List<ServiceInfo> info, StreamWriter file)
        {

            // Each row becomes a Service element with one child element per property key.
            XElement elements = new XElement("Services",
                from s in info
                select new XElement("Service",
                                    from x in s
                                    select new XElement(x.Key, x.Value)));

            elements.Save(file);
        }

        /// <summary>
        /// Get services information.
        /// </summary>
        /// <returns>List of services information.</returns>
        private List<ServiceInfo> GetServicesInformation()
        {
            List<ServiceInfo> result = new List<ServiceInfo>();
            string queryString = @"SELECT * FROM Win32_Service";
            using (var searcher = new ManagementObjectSearcher(queryString))
            {
                bool firstRun = true;
                var mos = searcher.Get();
                foreach (var mo in mos)
                {
                    // Service properties are checked only against the first Win32_Service object,
                    // and the narrowed list is used for every later object.
                    if (firstRun)
                    {
                        // Check services properties:
                        serviceProps = CheckProperties(mo, serviceProps, "Win32_Service");
                    }

                    // Get service information:
                    ServiceInfo info = new ServiceInfo();
                    foreach (string prop in serviceProps)
                    {
                        // A null WMI value becomes an empty string, so every row has a value for
                        // every column.
                        string value = mo[prop] == null ? "" : mo[prop].ToString();
                        info.Add(prop, value);
                    }

                    //Get service process information
                    int processId;
                    // TryParse leaves processId at 0 when the value cannot be parsed. Services
                    // without a running process also report 0, and those rows get empty process
                    // columns.
                    int.TryParse(mo["ProcessID"].ToString(), out processId);
                    // firstRun is passed on so that the process property check happens only while
                    // the first row is built.
                    GetServiceProcessInformation(processId, info, firstRun);

                    firstRun = false;

                    result.Add(info);
                }
            }

            return result;
        }

        private void GetServiceProcessInformation(int processId, ServiceInfo info, bool firstRun)
        {
            // For later rows with no process, blank columns are added without running a query. On
            // the first row the query runs even for id 0, so the process property list is checked
            // against a real Win32_Process object.
            if (processId <= 0 && !firstRun)
            {
                foreach (string prop in processProps)
                {
                    // Every row needs the same keys in the same order as a row with a process,
                    // because WriteTxt formats the rows by position.
                    info.Add(prop, "");
                }
                info.Add("ProcessOwner", string.Empty);
                return;
            }

            // processId is an int, so the formatted WHERE clause contains only a number.
            string processQueryString = string.Format("SELECT * FROM Win32_Process WHERE ProcessID={0}", processId);
            using (var processSearcher = new ManagementObjectSearcher(processQueryString))
            using (var processMos = processSearcher.Get().GetEnumerator())
            {
                // If no process matches, empty process columns and an empty owner are added so
                // that the row keeps the same keys as the others.
                if (processMos.MoveNext())
                {
                    // The process object is disposed once its properties and owner have been read.
                    using (var processMo = (ManagementObject)processMos.Current)
                    {
                        if (firstRun)
                        {
                            // Check process properties:
                            processProps = CheckProperties(processMo, processProps, "Win32_Process");
                        }

                        foreach (string prop in processProps)
                        {
                            string value = "";
                            // The processId > 0 test blanks the values from the first row's lookup
                            // of id 0, which runs only so that the property list can be checked.
                            if ((processMo[prop] != null) && (processId > 0))
                            {
                                value = processMo[prop].ToString();
                            }
                            info.Add(prop, value);
                        }

                        // The owner is built as "Domain\User" when both parts are present, and is
                        // empty otherwise.
                        var outParameter = processMo.InvokeMethod("GetOwner", null, null);
                        if (outParameter["Domain"] != null && outParameter["User"] != null)
                        {
                            info.Add("ProcessOwner", string.Format("{0}\\{1}", outParameter["Domain"], outParameter["User"]));
                        }
                        else
                        {
                            info.Add("ProcessOwner", string.Empty);
                        }
                    }
                }
                else
                {
                    // No process matched the id, for example because it exited between the two
                    // queries.
                    foreach (string prop in processProps)
                    {
                        info.Add(prop, "");
                    }
                    info.Add("ProcessOwner", string.Empty);
                }
            }
        }

        private string[] CheckProperties(ManagementBaseObject mo, string[] props, string context)
        {
            // The set operations collapse duplicate names and keep the configured order. For
            // example, ["State","Foo"] with Foo unknown logs Foo and returns ["State"].
            string[] avail = mo.Properties.OfType<PropertyData>().Select(o => o.Name).ToArray();
            foreach (var p in props.Except(avail))
            {
                log.Warn(string.Format("Unknown {0} property {1} in get services information task", context, p));
            }
            
            string[] result = props.Intersect(avail).ToArray();
            return result;
        }
    }
}
