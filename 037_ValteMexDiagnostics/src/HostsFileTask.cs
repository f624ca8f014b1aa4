using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;
using ValteMex.Logging;

namespace ValteMex.Diagnostics
{
    /// <summary>
    /// Stores the system's hosts file (drivers\etc\hosts below the system folder) as OutputFile.
    /// </summary>
    class HostsFileTask : Task
    {
        private static readonly Log log = new Log();

        private readonly string description;
        private readonly string outputFile;

        public HostsFileTask(XmlNode node)
        {
            description = GetAttribute(node, "Description", false);
            outputFile = GetAttribute(node, "OutputFile", false);
        }

        public override string Description
        {
            get { return description; }
        }

        public override void Run(ZipOutputStream zipStream, IDictionary<string, string> dupWatcher)
        {
            // The SystemRoot variable is read first. The Windows folder is used only when that
            // variable isn't set.
            string systemRoot = Environment.GetEnvironmentVariable("SystemRoot") ?? Environment.GetFolderPath(Environment.SpecialFolder.Windows);
            string hostsFile = Path.Combine(systemRoot, "System32", "drivers", "etc", "hosts");
            // A missing hosts file is logged as a warning and the task returns without adding
            // anything. The collection goes on.
            if (!File.Exists(hostsFile))
            {
                log.WarnFormat("Hosts file '{0}' not found.", hostsFile);
                return;
            }

            AddFileToZip(hostsFile, outputFile, zipStream);
        }
    }
}
