using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;
using ValteMex.Logging;

namespace ValteMex.Diagnostics
{
    /// <summary>
    /// Copies the files of a folder that match the masks (Mask, separated by ';', "*" when absent)
    /// into OutputFolder of the archive, keeping their paths below the folder. With LogFiles="true"
    /// files last written before the log age limit are left out.
    /// </summary>
    class FileCopyTask : UniqueFileTask
    {
        private static readonly Log log = new Log();

        private readonly string description;
        private readonly string path;
        private readonly string[] masks;
        private readonly bool recursive;
        private readonly bool logFiles;
        private readonly string outputFolder;

        public FileCopyTask(XmlNode node)
        {
            description = GetAttribute(node, "Description", false);
            outputFolder = GetAttribute(node, "OutputFolder", true);
            path = GetAttribute(node, "Path", true);

            string mask = GetAttribute(node, "Mask", true);
            masks = (string.IsNullOrEmpty(mask) ? "*" : mask).Split(';').Select(m => m.Trim()).Where(m => m.Length > 0).ToArray();
            recursive = GetAttributeAsBool(node, "Recursive", true, false);
            logFiles = GetAttributeAsBool(node, "LogFiles", true, false);
        }

        public override string Description
        {
            get { return description; }
        }

        public int IgnoreLogFilesOlderThanDays { get; set; }

        public override void Run(ZipOutputStream zipStream, IDictionary<string, string> dupWatcher)
        {
            DateTime oldest = logFiles && IgnoreLogFilesOlderThanDays > 0 ? DateTime.Now.AddDays(-IgnoreLogFilesOlderThanDays) : DateTime.MinValue;

            foreach (string folder in GetFolders())
            {
                if (!Directory.Exists(folder))
                {
                    log.WarnFormat("Folder '{0}' of '{1}' not found.", folder, description);
                    continue;
                }

                foreach (string mask in masks)
                {
                    foreach (string file in Directory.GetFiles(folder, mask, recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly))
                    {
                        if (File.GetLastWriteTime(file) < oldest)
                        {
                            log.DebugFormat("Skipping old file {0}", file);
                            continue;
                        }

                        string relativePath = file.Substring(folder.Length).TrimStart(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                        AddFileToZip(file, Path.Combine(outputFolder, relativePath), zipStream, dupWatcher);
                    }
                }
            }
        }

        /// <summary>
        /// The Path attribute with environment variables expanded; a relative path is taken from the
        /// folder of the settings file.
        /// </summary>
        protected virtual IEnumerable<string> GetFolders()
        {
            if (string.IsNullOrEmpty(path))
                return Enumerable.Empty<string>();

            string folder = Environment.ExpandEnvironmentVariables(path);
            if (!Path.IsPathRooted(folder) && RootDirectory != null)
                folder = Path.Combine(RootDirectory.FullName, folder);

            return new[] { Path.GetFullPath(folder) };
        }
    }
}
