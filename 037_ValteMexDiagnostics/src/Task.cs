/*
 * Base class for diagnostic tasks that each write their output into a shared zip archive. Derived
 * tasks read their settings from an XML element through GetAttribute and GetAttributeAsBool and
 * implement Run. They store data with AddFileToZip or AddStreamToZip, both of which end in the
 * private AddStreamToZip. That method writes a directory entry the first time this instance meets
 * a directory, then writes the file entry under a lock on the zip stream, raising the static
 * EngineRunStoringStatusChanged event before and after the copy. Zip and I/O errors are logged and
 * swallowed, so one failing entry does not abort the task.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;
using ValteMex.Diagnostics.Model;
using ValteMex.Logging;

namespace ValteMex.Diagnostics
{
    public abstract class Task : ITask
    {
        private static readonly Log _log = new Log();

        /// <summary>
        /// Directory prefixes this instance has already written as zip entries; the set is per
        /// instance, so it only prevents repeats within one task.
        /// </summary>
        private readonly HashSet<string> directories = new HashSet<string>();

        private DirectoryInfo rootDirectory;

        /// <summary>
        /// New tasks execute by default and start with an empty category list; callers can fill the
        /// list but not replace it, since its setter is private.
        /// </summary>
        protected Task()
        {
            ShouldExecute = true;
            Categories = new List<string>();
        }

        public abstract string Description { get; }
        public abstract void Run(ZipOutputStream zipStream, IDictionary<string, string> dupWatcher);

        public FileInfo DiagnosticsFileInfo { get; set; }
        public int LineNumber { get; set; }

        public DirectoryInfo RootDirectory { 
            get
            {
                return rootDirectory;
            }
            set
            {
                rootDirectory = value;
            }
        }

        public bool ShouldExecute { get; set; }
        public bool IsFinal { get; set; }
        public bool IsHidden { get; protected set; }
        public IList<string> Categories { get; private set; }

        internal static event EventHandler<StoringFileStatusChangedEventArgs> EngineRunStoringStatusChanged;

        /// <summary>
        /// Opens the file read-only with FileShare.ReadWrite so a file another process holds open
        /// for writing can still be read, and stamps the entry with the file's last write time.
        /// Only IOException is caught here; the copy step logs its own errors.
        /// </summary>
        protected void AddFileToZip(string filePath, string zipEntryName, ZipOutputStream zipStream)
        {
            try
            {
                using (FileStream fileStream = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    this.AddStreamToZip(fileStream, zipEntryName, zipStream, File.GetLastWriteTime(filePath));
                }
            }
            catch (IOException e)
            {
                _log.Error("Unable to add " + filePath + " to the zip file.", e);
            }
        }

        /// <summary>
        /// Streams carry no file time, so the entry is stamped with the current local time.
        /// </summary>
        protected void AddStreamToZip(Stream source, string zipEntryName, ZipOutputStream zipStream)
        {
            this.AddStreamToZip(source, zipEntryName, zipStream, DateTime.Now);
        }

        /// <summary>
        /// Splits the entry name into file name and directory prefix. Example:
        /// 'SystemInformation\machine.config' gives 'machine.config' and 'SystemInformation\'. A
        /// bare 'report.csv' gives an empty prefix and no directory entry.
        /// </summary>
        private void AddStreamToZip(Stream source, string zipEntryName, ZipOutputStream zipStream, DateTime dateTime)
        {
            string fn = Path.GetFileName(zipEntryName);
            // Path.GetFileName returns null only for a null path, so this rejects a null entry
            // name.
            if (fn == null)
                throw new ArgumentException("filename==null", "zipEntryName");
            string dir = zipEntryName.Substring(0, zipEntryName.Length - fn.Length);

            if (!string.IsNullOrEmpty(dir) && !dir.EndsWith(Path.DirectorySeparatorChar.ToString(CultureInfo.InvariantCulture)))
                dir = dir + Path.DirectorySeparatorChar.ToString(CultureInfo.InvariantCulture);
            try
            {
                if (!string.IsNullOrEmpty(dir) && !directories.Contains(dir))
                {
                    directories.Add(dir);
                    ZipEntry dirEntry = new ZipEntry(dir) { DateTime = DateTime.Now };

                    // The zip stream is locked around each write, so tasks sharing the stream from
                    // different threads cannot interleave one entry's header with another entry's
                    // data.
                    lock (zipStream)
                    {
                        _log.Debug("Adding directory " + dir + " to the zip file.");
                        zipStream.PutNextEntry(dirEntry);
                    }
                }
            }
            catch (ZipException e)
            {
                _log.Error("Unable to add dir " + dir + " to the zip file.", e);
            }
            catch (IOException e)
            {
                _log.Error("Unable to add dir " + dir + " to the zip file.", e);
            }

            try
            {
                ZipEntry fileEntry = new ZipEntry(zipEntryName) { DateTime = dateTime };

                lock (zipStream)
                {
                    // Listeners receive the entry name before the copy and an empty string after
                    // it; if the copy throws, the second notification is skipped.
                    OnEngineRunStoringStatusChanged(this, zipEntryName);

                    // A non-seekable stream cannot report a length, so the log shows '?' instead.
                    string size = source.CanSeek ? source.Length.ToString() : "?";
                    _log.Debug("Adding " + zipEntryName + " (" + size + " bytes) to the zip file.");

                    zipStream.PutNextEntry(fileEntry);

                    // Copies in 20 KB chunks until the source is exhausted; the data goes into the
                    // entry opened by PutNextEntry just above.
                    byte[] copyBuffer = new byte[20 * 1024];
                    StreamUtils.Copy(source, zipStream, copyBuffer);
                    OnEngineRunStoringStatusChanged(this, String.Empty);
                }
            }
            catch (NotSupportedException e)
            {
                _log.Error("Unable to add " + zipEntryName + " to the zip file.", e);
            }
            catch (ZipException e)
            {
                _log.Error("Unable to add " + zipEntryName + " to the zip file.", e);
            }
            catch (IOException e)
            {
                _log.Error("Unable to add " + zipEntryName + " to the zip file.", e);
            }
        }
        
        /// <summary>
        /// A missing required attribute throws ArgumentException carrying the attribute name. A
        /// missing optional one yields an empty string, which callers cannot tell apart from an
        /// attribute that is present but empty.
        /// </summary>
        protected string GetAttribute(XmlNode configuration, string attributeName, bool optional)
        {
            XmlAttribute attribute = configuration.Attributes[attributeName];
            if (attribute == null)
            {
                if (!optional)
                    throw new ArgumentException("Missing required XML attribute.", attributeName);

                return "";
            }
            else
            {
                return attribute.Value;
            }
        }

        /// <summary>
        /// Missing or empty values return defaultValue, though a required but missing attribute
        /// still throws first. Otherwise the value is compared case-insensitively: true, t, yes, y
        /// and 1 give true, and anything else, such as 'No' or '2', gives false.
        /// </summary>
        protected bool GetAttributeAsBool(XmlNode configuration, string attributeName, bool optional, bool defaultValue)
        {
            string attributeValue = GetAttribute(configuration, attributeName, optional);

            if (String.IsNullOrEmpty(attributeValue))
            {
                return defaultValue;
            }

            attributeValue = attributeValue.ToLowerInvariant();

            return attributeValue == "true" || attributeValue == "t" || attributeValue == "yes" || attributeValue == "y" || attributeValue == "1";
        }

        /// <summary>
        /// The event is static, so listeners see storing progress from every task instance.
        /// </summary>
        private static void OnEngineRunStoringStatusChanged(object sender, string fileInfo)
        {
            if (EngineRunStoringStatusChanged != null)
            {
                EngineRunStoringStatusChanged(sender, new StoringFileStatusChangedEventArgs(fileInfo));
            }
        }
    }
}
