using System.Collections.Generic;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace ValteMex.Diagnostics
{
    /// <summary>
    /// Copies one file the user attached into the Attachments folder of the archive, under the
    /// given name or, when none is given, under its own.
    /// </summary>
    class AttachmentCopyTask : UniqueFileTask
    {
        private readonly string filePath;
        private readonly string fileName;

        public AttachmentCopyTask(string filePath, string fileName)
        {
            this.filePath = filePath;
            this.fileName = fileName ?? Path.GetFileName(filePath);
        }

        public override string Description
        {
            get { return fileName; }
        }

        public override void Run(ZipOutputStream zipStream, IDictionary<string, string> dupWatcher)
        {
            AddFileToZip(filePath, Path.Combine("Attachments", fileName), zipStream, dupWatcher);
        }
    }
}
