/*
 * Trace listener that writes XML trace records to Traces.svclog under the Network Topology Mapper
 * Logs folder in common application data.
 */
using System;
using System.Diagnostics;
using System.IO;
using ValteMex.Logging;

namespace ValteMex.NTM.JobSchedulingWindowsService
{
    internal class NtmWcfTraceWriter : XmlWriterTraceListener
    {
        public NtmWcfTraceWriter(string fileName) : base(
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                "Valtemex\\Network Topology Mapper\\Logs\\Traces.svclog"))
        {
        }
    }
}
